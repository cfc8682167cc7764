using ValvaVik.Memory;

namespace ValvaVik
{
    /// <summary>
    /// Helpers for timecode fields that the MTimecode constructors refuse.
    /// </summary>
    public static class MTimecodeUtils
    {
        /// <summary>
        /// Builds the nearest legal timecode: drop frame is cleared where the rate has no drop-frame
        /// form, hours, minutes, seconds and frames are held to their ranges, and a label that
        /// drop-frame counting skips moves on to the first frame of that second.
        /// </summary>
        public static MTimecode timecode_fixer(ushort frame_rate, byte hours, byte minutes, byte seconds, byte frames, bool drop_frame)
        {
            if (drop_frame && !NativeTimecode.SupportsDropFrame(frame_rate))
                drop_frame = false;
            if (hours > 23)
                hours = 23;
            if (minutes > 59)
                minutes = 59;
            if (seconds > 59)
                seconds = 59;
            if (frames >= frame_rate)
                frames = (byte)(frame_rate - 1);
            if (drop_frame && NativeTimecode.IsDroppedLabel(frame_rate, minutes, seconds, frames, drop_frame))
                frames = (byte)NativeTimecode.DroppedFrames(frame_rate, drop_frame);

            return new MTimecode(frame_rate, hours, minutes, seconds, frames, drop_frame);
        }
    }
}
