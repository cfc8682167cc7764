using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace ValvaVik.Memory
{
    /// <summary>
    /// The native timecode that TimecodeHandle holds: a rounded frame rate (30 with drop frame is
    /// 29.97, 60 is 59.94), a signed frame count with the days included, and the drop-frame and field-mark flags.
    /// The H:M:S:F label is that of the frame within its day: days and the frame of the day are
    /// floored, so a count of -1 is the last frame of day -1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct NativeTimecode
    {
        private ushort _frameRate;
        private bool _dropFrame;
        private bool _fieldMark;
        private long _frameCount;
        private fixed char _text[16];

        /// <summary>
        /// Allocates a timecode; Delete frees it. The rate must not be 0, and drop frame needs a
        /// rate that is a multiple of 30.
        /// </summary>
        public static NativeTimecode* Create(ushort frameRate, long frameCount, bool dropFrame, bool fieldMark)
        {
            if (frameRate == 0)
                throw new ArgumentOutOfRangeException(nameof(frameRate), frameRate, "The frame rate must not be 0.");
            if (dropFrame && !SupportsDropFrame(frameRate))
                throw new ArgumentException("Drop frame needs a frame rate that is a multiple of 30.", nameof(dropFrame));

            NativeTimecode* timecode = (NativeTimecode*)Marshal.AllocHGlobal(sizeof(NativeTimecode));
            timecode->_frameRate = frameRate;
            timecode->_dropFrame = dropFrame;
            timecode->_fieldMark = fieldMark;
            timecode->_frameCount = frameCount;
            timecode->_text[0] = '\0';
            return timecode;
        }

        public static void Delete(NativeTimecode* timecode)
        {
            Marshal.FreeHGlobal((IntPtr)timecode);
        }

        public static bool SupportsDropFrame(ushort frameRate)
        {
            return frameRate != 0 && frameRate % 30 == 0;
        }

        /// <summary>
        /// The labels skipped at the start of each minute not divisible by 10: 2 at 29.97, 4 at 59.94.
        /// </summary>
        public static int DroppedFrames(ushort frameRate, bool dropFrame)
        {
            return dropFrame ? frameRate / 30 * 2 : 0;
        }

        /// <summary>
        /// True for a drop-frame label that the count skips, e.g. 00:01:00;00 at 29.97.
        /// </summary>
        public static bool IsDroppedLabel(ushort frameRate, byte minutes, byte seconds, byte frames, bool dropFrame)
        {
            return seconds == 0 && minutes % 10 != 0 && frames < DroppedFrames(frameRate, dropFrame);
        }

        /// <summary>
        /// The frame count of a label, after checking each field against its range.
        /// </summary>
        public static long ToFrameCount(ushort frameRate, byte hours, byte minutes, byte seconds, byte frames, bool dropFrame)
        {
            if (frames >= frameRate)
                throw new ArgumentOutOfRangeException(nameof(frames), frames, "The frames must be below the frame rate.");
            if (seconds > 59)
                throw new ArgumentOutOfRangeException(nameof(seconds), seconds, "The seconds must be below 60.");
            if (minutes > 59)
                throw new ArgumentOutOfRangeException(nameof(minutes), minutes, "The minutes must be below 60.");
            if (hours > 23)
                throw new ArgumentOutOfRangeException(nameof(hours), hours, "The hours must be below 24.");
            if (dropFrame && IsDroppedLabel(frameRate, minutes, seconds, frames, dropFrame))
                throw new ArgumentException("Drop-frame counting skips this label.", nameof(frames));

            int drop = DroppedFrames(frameRate, dropFrame);
            long totalMinutes = 60L * hours + minutes;
            return (hours * 3600L + minutes * 60L + seconds) * frameRate + frames - drop * (totalMinutes - totalMinutes / 10);
        }

        public ushort get_frame_rate()
        {
            return _frameRate;
        }

        public byte get_hours()
        {
            return (byte)(LabelCount() / (_frameRate * 3600L));
        }

        public byte get_minutes()
        {
            return (byte)(LabelCount() / (_frameRate * 60L) % 60);
        }

        public byte get_seconds()
        {
            return (byte)(LabelCount() / _frameRate % 60);
        }

        public byte get_frames()
        {
            return (byte)(LabelCount() % _frameRate);
        }

        public bool TestFieldMark()
        {
            return _fieldMark;
        }

        public long GetFrameCount()
        {
            return _frameCount;
        }

        /// <summary>
        /// The frame within its day, from 0 to the frames of a day less one.
        /// </summary>
        public long GetAbsoluteFrameCount()
        {
            long perDay = FramesPerDay();
            return (_frameCount % perDay + perDay) % perDay;
        }

        public bool TestDropFrameOption()
        {
            return _dropFrame;
        }

        public void Add(long value)
        {
            _frameCount += value;
        }

        public short get_days()
        {
            return (short)((_frameCount - GetAbsoluteFrameCount()) / FramesPerDay());
        }

        /// <summary>
        /// "HH:MM:SS:FF", with ';' before the frames for drop frame. The text stays in this
        /// timecode's own buffer until the next call.
        /// </summary>
        public char* outString()
        {
            string text = string.Format(CultureInfo.InvariantCulture, "{0:D2}:{1:D2}:{2:D2}{3}{4:D2}",
                get_hours(), get_minutes(), get_seconds(), _dropFrame ? ';' : ':', get_frames());
            fixed (char* buffer = _text)
            {
                int length = Math.Min(text.Length, 15);
                for (int i = 0; i < length; i++)
                    buffer[i] = text[i];
                buffer[length] = '\0';
                return buffer;
            }
        }

        private long FramesPerDay()
        {
            int drop = DroppedFrames(_frameRate, _dropFrame);
            return (_frameRate * 600L - 9 * drop) * 144;
        }

        /// <summary>
        /// The frame of the day counted as if no label were dropped, from which the fields are read.
        /// </summary>
        private long LabelCount()
        {
            long count = GetAbsoluteFrameCount();
            int drop = DroppedFrames(_frameRate, _dropFrame);
            if (drop == 0)
                return count;

            long perTenMinutes = _frameRate * 600L - 9 * drop;
            long tens = count / perTenMinutes;
            long rest = count % perTenMinutes;
            count += 9 * drop * tens;
            if (rest > drop)
                count += drop * ((rest - drop) / (_frameRate * 60L - drop));
            return count;
        }
    }
}
