/*
 * Editable value and read-only name of one channel metadata entry.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelKeyValueMetadataViewModel : IHaveMetadataElement
    {
        string Value { get; set; }
        string Name { get; }
    }
}
