namespace ValvaVik.Media
{
    /// <summary>
    /// What a native target configurator holds: the kind and id it was loaded under, and the
    /// settings that its wrapper sets. A setting that no call gave keeps its default.
    /// </summary>
    internal class TargetConfiguratorState
    {
        public TargetConfiguratorState(MTargetKind kind, string targetId)
        {
            Kind = kind;
            TargetId = targetId;
        }

        public MTargetKind Kind { get; }

        public string TargetId { get; }

        public bool Mandatory { get; set; }

        public string FolderLocation { get; set; }

        public string Basename { get; set; }

        public string AafFolder { get; set; }

        /// <summary>
        /// A full file name, given in place of a folder and basename.
        /// </summary>
        public string FileName { get; set; }

        public bool Growing { get; set; }

        public float MaxDurationInHours { get; set; }

        public string TapeName { get; set; }

        public string PublishingPoint { get; set; }

        public bool MultipleChannelManifest { get; set; }

        public string AsperaHost { get; set; }

        public string AsperaPort { get; set; }

        public string AsperaAppendPath { get; set; }

        public string AsperaClipname { get; set; }

        public void destination_info(string folder_location, string basename)
        {
            FolderLocation = folder_location;
            Basename = basename;
        }

        public void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            AsperaHost = host;
            AsperaPort = port;
            AsperaAppendPath = append_path;
            AsperaClipname = clipname;
        }
    }
}
