using NewTek.NDI;

namespace ElreRia.Utils
{
    /// <summary>
    /// Helpers for the NDI stream that the player sends.
    /// </summary>
    public static class NDIUtils
    {
        /// <summary>
        /// The NDI source of a stream, named "MACHINE (STREAM)" as NDI names its sources. Null
        /// when the player reports no host or no stream.
        /// </summary>
        public static Source GetNDIVideoSource(string hostAddress, string streamName)
        {
            if (string.IsNullOrEmpty(hostAddress) || string.IsNullOrEmpty(streamName))
                return null;

            return new Source(string.Format("{0} ({1})", hostAddress, streamName));
        }

        /// <summary>
        /// The height that keeps the aspect ratio of a height x width picture at the given width.
        /// Without a picture size (zero), the 16:9 ratio is kept. Example: 1080 x 1920 at width 400
        /// gives 225.
        /// </summary>
        public static double GetHeightInTheSameAspectRatio(double height, double width, double newWidth)
        {
            if (height <= 0 || width <= 0)
                return newWidth * 9 / 16;

            return newWidth * height / width;
        }
    }
}
