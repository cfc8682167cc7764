using System;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using ValvaVik;

namespace ElreRia.Model
{
    /// <summary>
    /// A recorder timecode: the ValvaVik timecode plus the date it belongs to and the recorder's
    /// frame position. A timecode built from a rate and drop-frame flag alone is the default
    /// value that stands for "no timecode given".
    /// </summary>
    public class MresTimecode : MTimecode, IMresTimecode
    {
        public MresTimecode(ushort frameRate, bool dropFrame) : base(frameRate, dropFrame)
        {
            IsDefault = true;
        }

        public MresTimecode(ushort frameRate, long frameCount, bool dropFrame) : base(frameRate, frameCount, dropFrame)
        {
        }

        public MresTimecode(ushort frameRate, long frameCount, bool dropFrame, DateTime? timecodeDate, ulong framePosition)
            : base(frameRate, frameCount, dropFrame)
        {
            TimecodeDate = timecodeDate;
            FramePosition = framePosition;
        }

        /// <summary>
        /// A copy of the given timecode with another date and position; a copy of a default
        /// timecode stays default.
        /// </summary>
        public MresTimecode(MTimecode timecode, DateTime? timecodeDate, ulong framePosition) : base(timecode)
        {
            TimecodeDate = timecodeDate;
            FramePosition = framePosition;
            IsDefault = timecode is MresTimecode mresTimecode && mresTimecode.IsDefault;
        }

        /// <summary>
        /// Throws when a field is out of range for the rate, or the label is one that drop-frame
        /// counting skips.
        /// </summary>
        public MresTimecode(ushort frameRate, byte hours, byte minutes, byte seconds, byte frames, bool dropFrame,
            DateTime? timecodeDate, ulong framePosition)
            : base(frameRate, hours, minutes, seconds, frames, dropFrame)
        {
            TimecodeDate = timecodeDate;
            FramePosition = framePosition;
        }

        public DateTime? TimecodeDate { get; set; }

        public string TimecodeDateString => DateTimeHelper.GetTimecodeRangeDateInString(TimecodeDate);

        public ulong FramePosition { get; set; }

        public bool IsDefault { get; }

        /// <summary>
        /// The text with the number of whole days in front when there are any, e.g.
        /// "1d 02:00:00:00" for a duration of 26 hours.
        /// </summary>
        public string TimecodeWithDayComponent => Days > 0 ? $"{Days}d {Text}" : Text;

        public string ToFriendlyString()
        {
            return Text;
        }
    }
}
