/*
 * Checks MTimecode, a disposable timecode that pairs a frame count with its hh:mm:ss:ff label at a
 * given rate, and the timecode_fixer helper. The tests cover adding frames, drop-frame label and
 * count agreeing at 30 and 60 fps, wrapping past midnight into a day counter, refusing illegal
 * fields, and calls throwing after Dispose.
 */
using System;
using ValvaVik;
using Xunit;

namespace ElreRia.Tests.ValvaVik
{
    public class MTimecodeTests
    {
        [Fact]
        public void Add_MovesTheCountAndTheLabel_AndLeavesACopyAlone()
        {
            // The copy constructor gives an independent value: adding to the original leaves the
            // copy at 900000, which is 10 hours at 25 fps.
            using (var timecode = new MTimecode(25, 10, 0, 0, 0, false))
            using (var copy = new MTimecode(timecode))
            {
                timecode.Add(30);

                Assert.Equal(900030, timecode.FrameCount);
                // 30 frames at 25 fps is one second and five frames.
                Assert.Equal("10:00:01:05", timecode.Text);
                Assert.Equal(new byte[] { 10, 0, 1, 5 }, new[] { timecode.Hours, timecode.Minutes, timecode.Seconds, timecode.Frames });
                Assert.Equal(900000, copy.FrameCount);
            }
        }

        /// <summary>
        /// Drop frame skips two labels per minute at 30 fps, and four at 60 fps, except every tenth
        /// minute. So 00:01:00;02 is frame 1800, and ten minutes are 18000 − 9 × 2 = 17982 frames.
        /// </summary>
        [Theory]
        [InlineData(30, 0, 1, 0, 2, 1800, "00:01:00;02")]
        [InlineData(30, 0, 10, 0, 0, 17982, "00:10:00;00")]
        [InlineData(30, 23, 59, 59, 29, 2589407, "23:59:59;29")]
        [InlineData(60, 0, 1, 0, 4, 3600, "00:01:00;04")]
        public void DropFrame_LabelAndCountAgree(int rate, int hours, int minutes, int seconds, int frames, long count, string text)
        {
            using (var fromLabel = new MTimecode((ushort)rate, (byte)hours, (byte)minutes, (byte)seconds, (byte)frames, true))
            using (var fromCount = new MTimecode((ushort)rate, count, true))
            {
                Assert.Equal(count, fromLabel.FrameCount);
                Assert.Equal(text, fromCount.Text);
            }
        }

        /// <summary>
        /// A day at 25 fps has 2160000 frames. One frame after 2159999 is midnight of day 1 with
        /// absolute count 0. 250 frames before 0 is 23:59:50:00 of day −1, with absolute count
        /// 2160000 − 250.
        /// </summary>
        [Theory]
        [InlineData(25, 2159999, 1, 1, 0UL, "00:00:00:00")]
        [InlineData(25, -250, 0, -1, 2159750UL, "23:59:50:00")]
        [InlineData(30, 2589407, 1, 1, 0UL, "00:00:00;00")]
        public void AcrossMidnight_TheLabelWrapsIntoTheNextOrPreviousDay(int rate, long count, long add, short days, ulong absolute, string text)
        {
            using (var timecode = new MTimecode((ushort)rate, count, rate == 30))
            {
                timecode.Add(add);

                Assert.Equal(days, timecode.Days);
                Assert.Equal(absolute, timecode.AbsoluteFrameCount);
                Assert.Equal(text, timecode.Text);
            }
        }

        /// <summary>
        /// Refused inputs are frames equal to the rate, 60 seconds or minutes, 24 hours, drop frame
        /// at 25 fps, the dropped label 00:01:00;01 at 30 fps, and rate 0. ThrowsAny also accepts
        /// subclasses of ArgumentException.
        /// </summary>
        [Theory]
        [InlineData(25, 0, 0, 0, 25, false)]
        [InlineData(25, 0, 0, 60, 0, false)]
        [InlineData(25, 0, 60, 0, 0, false)]
        [InlineData(25, 24, 0, 0, 0, false)]
        [InlineData(25, 0, 0, 0, 0, true)]
        [InlineData(30, 0, 1, 0, 1, true)]
        [InlineData(0, 0, 0, 0, 0, false)]
        public void IllegalFields_AreRefused(int rate, int hours, int minutes, int seconds, int frames, bool dropFrame)
        {
            Assert.ThrowsAny<ArgumentException>(() => new MTimecode((ushort)rate, (byte)hours, (byte)minutes, (byte)seconds, (byte)frames, dropFrame));
        }

        /// <summary>
        /// Out-of-range fields are clamped to their maximum, and drop frame is dropped at 25 fps. A
        /// skipped drop-frame label moves to the first legal one, so 00:01:00;00 becomes
        /// 00:01:00;02.
        /// </summary>
        [Theory]
        [InlineData(25, 24, 61, 61, 30, false, "23:59:59:24")]
        [InlineData(25, 1, 2, 3, 4, true, "01:02:03:04")]
        [InlineData(30, 0, 1, 0, 0, true, "00:01:00;02")]
        [InlineData(30, 0, 0, 0, 255, false, "00:00:00:29")]
        public void TimecodeFixer_GivesTheNearestLegalTimecode(int rate, int hours, int minutes, int seconds, int frames, bool dropFrame, string text)
        {
            using (MTimecode timecode = MTimecodeUtils.timecode_fixer((ushort)rate, (byte)hours, (byte)minutes, (byte)seconds, (byte)frames, dropFrame))
            {
                Assert.Equal(text, timecode.Text);
            }
        }

        [Fact]
        public void AfterDispose_CallsThrowObjectDisposed()
        {
            var timecode = new MTimecode(25, false);
            timecode.Dispose();

            Assert.Throws<ObjectDisposedException>(() => timecode.Text);
            Assert.Throws<ObjectDisposedException>(() => timecode.Add(1));
        }
    }
}
