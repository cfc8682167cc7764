namespace ValvaVik
{
    /// <summary>
    /// A timecode that MTimecode can be built from: its rate, signed frame count and flags.
    /// </summary>
    public interface IMTimecode
    {
        ushort FrameRate { get; }

        long FrameCount { get; }

        bool DropFrame { get; }

        bool FieldMark { get; }
    }
}
