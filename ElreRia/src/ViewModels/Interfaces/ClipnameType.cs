/*
 * Two choices for a clip name: built from clipnaming, or the same as the original.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public enum ClipnameType
    {
        FromClipnaming,
        SameAsOriginal
    }
}
