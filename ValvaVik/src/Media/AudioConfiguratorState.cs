namespace ValvaVik.Media
{
    /// <summary>
    /// What a native audio configurator holds: the values its wrapper sets and reads back.
    /// </summary>
    internal class AudioConfiguratorState
    {
        public int Volume { get; set; }

        public int[][] AudioMapping { get; set; }

        public int BitRate { get; set; }

        public MAudioChannelLayout ChannelLayout { get; set; }
    }
}
