/*
 * Defines two modes for metadata profiles: a normal mode and a reorder mode.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public enum MetadataProfileMode
    {
        NormalMode,
        ReorderMode,
    }
}
