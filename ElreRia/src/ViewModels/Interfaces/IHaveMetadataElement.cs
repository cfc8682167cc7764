/*
 * Exposes the metadata element behind a view model, read-only.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public interface IHaveMetadataElement
    {
        Model.Interfaces.IMetadataElement MetadataElement { get; }
    }
}
