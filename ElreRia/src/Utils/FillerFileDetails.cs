namespace ElreRia.Utils
{
    /// <summary>
    /// Stands in a file list for the files left out between the first and last file of a
    /// numbered sequence; it has no path.
    /// </summary>
    public class FillerFileDetails : FileDetails
    {
        public FillerFileDetails() : base(string.Empty, string.Empty, "...")
        {
        }
    }
}
