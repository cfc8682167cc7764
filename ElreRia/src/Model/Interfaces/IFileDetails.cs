/*
 * One file of a target, described by full path, kind and file type.
 */
namespace ElreRia.Model.Interfaces
{
    public interface IFileDetails
    {
        string FullPath { get; }
        string Kind { get; }
        string FileType { get; }
    }
}
