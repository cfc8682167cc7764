namespace ValvaVik.Media
{
    /// <summary>
    /// What a native video configurator holds: the values its wrapper sets and reads back.
    /// </summary>
    internal class VideoConfiguratorState
    {
        public uint BitRate { get; set; }

        public uint ComponentDepth { get; set; }

        public uint GopSize { get; set; }

        public uint Width { get; set; }

        public uint Height { get; set; }

        public MVideoEncodingProfile Profile { get; set; }

        public MBurnInTimecode BurnInTimecode { get; set; }
    }
}
