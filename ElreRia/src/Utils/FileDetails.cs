using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// One file a target wrote: its full path, its kind (e.g. "mxf", "aaf") and the kind of
    /// content it holds (e.g. "video", "audio").
    /// </summary>
    public class FileDetails : IFileDetails
    {
        public FileDetails(string fullPath, string kind, string fileType)
        {
            FullPath = fullPath;
            Kind = kind;
            FileType = fileType;
        }

        public string FullPath { get; }
        public string Kind { get; }
        public string FileType { get; }
    }
}
