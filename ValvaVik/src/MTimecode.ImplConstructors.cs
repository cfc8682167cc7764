/*
 * Constructors of the timecode implementation behind MTimecode, each of which allocates a native
 * timecode with NativeTimecode.Create and keeps it in timecode_ through a TimecodeHandle. They
 * differ only in where the frame count comes from: another MTimecode, an IMTimecode, a given
 * count, elapsed time, an H:M:S:F label, or zero. Create throws for a rate of 0, or for drop frame
 * at a rate that is not a multiple of 30.
 */
using System;
using ValvaVik.Memory;

namespace ValvaVik
{
    public partial class MTimecode : IMTimecode
    {
        partial class TimecodeImpl
        {
            public unsafe TimecodeImpl(MTimecode timecode)
            {
                TimecodeImpl source = timecode.impl_;
                timecode_ = new TimecodeHandle(NativeTimecode.Create(source.frame_rate(), source.frame_count(), source.drop_frame(), source.field_mark()));
            }

            public unsafe TimecodeImpl(IMTimecode timecode)
            {
                timecode_ = new TimecodeHandle(NativeTimecode.Create(timecode.FrameRate, timecode.FrameCount, timecode.DropFrame, timecode.FieldMark));
            }

            public unsafe TimecodeImpl(ushort frame_rate, long frame_count, bool drop_frame)
            {
                timecode_ = new TimecodeHandle(NativeTimecode.Create(frame_rate, frame_count, drop_frame, false));
            }

            /// <summary>
            /// time is a TimeSpan, or a DateTime whose time of day is taken. Drop-frame rates run
            /// 1000/1001 slower than their rounded rate, e.g. 29.97 frames a second for 30.
            /// </summary>
            public unsafe TimecodeImpl(ushort frame_rate, ValueType time, bool drop_frame)
            {
                TimeSpan span = time is DateTime date ? date.TimeOfDay : (TimeSpan)time;
                double rate = drop_frame ? frame_rate * 1000.0 / 1001.0 : frame_rate;
                // For example, 60 seconds at rate 30 with drop frame gives 60 × 29.97 = 1798.2,
                // which rounds to 1798 frames.
                timecode_ = new TimecodeHandle(NativeTimecode.Create(frame_rate, (long)Math.Round(span.TotalSeconds * rate), drop_frame, false));
            }

            public unsafe TimecodeImpl(ushort frame_rate, byte hours, byte minutes, byte seconds, byte frames, bool drop_frame, bool field_mark)
            {
                // ToFrameCount throws for an out-of-range field or a label that drop frame skips,
                // whereas MTimecodeUtils.timecode_fixer clamps such fields instead.
                long frame_count = NativeTimecode.ToFrameCount(frame_rate, hours, minutes, seconds, frames, drop_frame);
                timecode_ = new TimecodeHandle(NativeTimecode.Create(frame_rate, frame_count, drop_frame, field_mark));
            }

            public unsafe TimecodeImpl(ushort frame_rate, bool drop_frame)
            {
                timecode_ = new TimecodeHandle(NativeTimecode.Create(frame_rate, 0, drop_frame, false));
            }
        }
    }
}
