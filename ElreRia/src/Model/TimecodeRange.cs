/*
 * Wraps one numbered run of timecode as three timecode values fixed at construction, and exposes
 * their frame positions, texts and dates through read-only properties that read straight through
 * to them.
 */
using System;

namespace ElreRia.Model
{
    /// <summary>
    /// One continuous run of recorded timecode, numbered from 1, with its in and out points and
    /// duration.
    /// </summary>
    public class TimecodeRange
    {
        public TimecodeRange(int number, MresTimecode inTimecode, MresTimecode outTimecode, MresTimecode duration)
        {
            Number = number;
            InTimecode = inTimecode;
            OutTimecode = outTimecode;
            Duration = duration;
        }

        public int Number { get; }
        public MresTimecode InTimecode { get; }
        public MresTimecode OutTimecode { get; }
        public MresTimecode Duration { get; }

        /// <summary>
        /// Each derived property reads the stored timecode on every access, so it stays in step
        /// with it; InDate and OutDate may be null.
        /// </summary>
        public ulong InFramePosition => InTimecode.FramePosition;
        public ulong OutFramePosition => OutTimecode.FramePosition;
        public string InTimecodeString => InTimecode.Text;
        public string OutTimecodeString => OutTimecode.Text;
        public DateTime? InDate => InTimecode.TimecodeDate;
        public DateTime? OutDate => OutTimecode.TimecodeDate;
        /// <summary>
        /// The duration text uses the form with a day component, unlike the in and out texts.
        /// </summary>
        public string DurationString => Duration.TimecodeWithDayComponent;
    }
}
