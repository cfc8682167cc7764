/*
 * Checks TimecodeHelper's conversions between the recorder's FrameInfo records and MresTimecode
 * values, and its timecode arithmetic. Frame builds a recorder frame with a fixed Unix timestamp
 * and a valid timecode of the given rate, count and drop-frame flag. The tests convert such
 * frames, fit a timecode to a recorder's rate, move timecodes by frames, build in/out ranges, and
 * compare lists of timecodes. Date and frame position are asserted alongside the label, so the
 * helpers must carry both through each conversion.
 */
using System;
using System.Collections.Generic;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Utils
{
    public class TimecodeHelperTests
    {
        /// <summary>
        /// Seconds since the Unix epoch. The round-trip test expects the timecode date to be this
        /// instant in local time.
        /// </summary>
        private const ulong Timestamp = 1700000000;

        private static FrameInfo Frame(uint frameRate, long frameCount, bool dropFrame, ulong position = 0)
        {
            return new FrameInfo
            {
                position = position,
                timestamp = Timestamp,
                timecode = new Timecode { frameRate = frameRate, frameCount = frameCount, dropFrame = dropFrame, valid = true }
            };
        }

        [Fact]
        public void RecorderFrame_ToTimecode_AndToPlayerFrame_KeepsRateCountDateAndPosition()
        {
            // 930100 frames at 25 fps is 37204 seconds, which is 10 hours, 20 minutes and 4
            // seconds: 10:20:04:00.
            var timecode = TimecodeHelper.CreateTimecodeFromFrameInfo(Frame(25, 930100, false, 4711));
            // Converting back keeps timestamp, position and the valid flag, and a second
            // conversion reproduces the same label and date.
            var playerFrame = TimecodeHelper.CreateFrameInfoFromTimecode(timecode);
            var fromPlayer = TimecodeHelper.CreateTimecodeFromFrameInfo(playerFrame);

            Assert.Equal("10:20:04:00", timecode.Text);
            Assert.Equal(DateTimeOffset.FromUnixTimeSeconds((long)Timestamp).LocalDateTime, timecode.TimecodeDate);
            Assert.Equal(4711UL, timecode.FramePosition);
            Assert.Equal(Timestamp, playerFrame.timestamp);
            Assert.Equal(4711UL, playerFrame.position);
            Assert.True(playerFrame.timecode.valid);
            Assert.Equal(timecode.Text, fromPlayer.Text);
            Assert.Equal(timecode.TimecodeDate, fromPlayer.TimecodeDate);
        }

        [Fact]
        public void PlayerFrame_OfATimecodeWithoutDate_HasNoTimestamp()
        {
            // A timecode built without a date gives the player frame timestamp 0.
            Assert.Equal(0UL, TimecodeHelper.CreateFrameInfoFromTimecode(new MresTimecode(25, 100, false)).timestamp);
        }

        /// <summary>
        /// When the rate changes, the hh:mm:ss:ff label is kept, not the frame count. Frames beyond
        /// the new rate are clamped to its last frame, so 45 at 50 fps becomes 24 at 25 fps. At 30
        /// fps drop frame, 00:01:00;00 moves to 00:01:00;02 because labels 0 and 1 are skipped at
        /// minutes not divisible by ten.
        /// </summary>
        [Theory]
        [InlineData(25, false, 0, 20, 30, 4, 30, false, "00:20:30:04")]
        [InlineData(30, false, 0, 1, 0, 0, 30, true, "00:01:00;02")]
        [InlineData(50, false, 10, 20, 30, 45, 25, false, "10:20:30:24")]
        [InlineData(30, true, 10, 20, 30, 4, 25, true, "10:20:30:04")]
        public void TimecodeAtAnotherRate_KeepsItsLabel_AndIsFixedWhereTheLabelIsIllegalAtTheNewRate(
            int rate, bool dropFrame, int hours, int minutes, int seconds, int frames, int recorderRate, bool recorderDropFrame, string expected)
        {
            var date = new DateTime(2024, 3, 7);
            var timecode = new MresTimecode((ushort)rate, (byte)hours, (byte)minutes, (byte)seconds, (byte)frames, dropFrame, date, 99);

            var fixedTimecode = TimecodeHelper.FixTimecodeToMatchCurrentTimecode(Frame((uint)recorderRate, 0, recorderDropFrame), timecode);

            Assert.Equal(expected, fixedTimecode.Text);
            Assert.Equal(recorderRate, fixedTimecode.FrameRate);
            Assert.Equal(date, fixedTimecode.TimecodeDate);
            Assert.Equal(99UL, fixedTimecode.FramePosition);
        }

        [Fact]
        public void TimecodeAtTheRecordersRate_IsKept_AndAMissingOrDefaultOneBecomesTheRecordersDefault()
        {
            var recorderFrame = Frame(30, 0, true);
            var timecode = new MresTimecode(30, 1000, true);

            // A timecode already at the recorder's rate and drop-frame setting comes back as the
            // same object.
            Assert.Same(timecode, TimecodeHelper.FixTimecodeToMatchCurrentTimecode(recorderFrame, timecode));
            // A null timecode and a default one at another rate both become a default timecode
            // with the recorder's rate and drop-frame flag.
            foreach (var missing in new[] { null, new MresTimecode(25, false) })
            {
                var result = TimecodeHelper.FixTimecodeToMatchCurrentTimecode(recorderFrame, missing);
                Assert.True(result.IsDefault);
                Assert.Equal(30, result.FrameRate);
                Assert.True(result.DropFrame);
            }
        }

        [Fact]
        public void FixUsingFrameRate_ClampsFramesBeyondTheNewRate_AndKeepsADefaultTimecodeDefault()
        {
            var timecode = new MresTimecode(30, 10, 20, 30, 29, false, null, 7);

            // Frame 29 does not exist at 25 fps, so it is clamped to 24 while the other fields
            // stay.
            Assert.Equal("10:20:30:24", TimecodeHelper.FixTimecodeUsingFrameRateAndDropFrame(timecode, 25, false).Text);
            // A default timecode stays default instead of gaining a label.
            Assert.True(TimecodeHelper.FixTimecodeUsingFrameRateAndDropFrame(new MresTimecode(30, false), 25, false).IsDefault);
        }

        /// <summary>
        /// At 25 fps, 10:20:30:24 plus 5 frames carries into the next second as 10:20:31:04. Minus
        /// 25 frames goes back exactly one second. 250 frames are ten seconds. The frame position
        /// moves from 100 by the same step.
        /// </summary>
        [Theory]
        [InlineData(24, 5, "10:20:31:04", 105UL)]
        [InlineData(24, -25, "10:20:29:24", 75UL)]
        [InlineData(0, 250, "10:20:40:00", 350UL)]
        public void NextAndPreviousTimecode_MoveLabelAndPositionByTheFrameCount(int frames, long step, string expected, ulong position)
        {
            var timecode = new MresTimecode(25, 10, 20, 30, (byte)frames, false, new DateTime(2024, 3, 7), 100);

            var moved = step >= 0 ? TimecodeHelper.GetNextTimecodeBy(timecode, step) : TimecodeHelper.GetPreviousTimecodeBy(timecode, -step);

            Assert.Equal(expected, moved.Text);
            Assert.Equal(position, moved.FramePosition);
            Assert.Equal(timecode.TimecodeDate, moved.TimecodeDate);
        }

        [Fact]
        public void TimecodeRange_RunsFromInToOut_WithTheDurationBetweenTheirPositions()
        {
            // 900000 frames at 25 fps is 10:00:00:00 and 900150 is six seconds later. Positions
            // 1000 and 1150 are the same 150 frames apart.
            var range = new FrameInfoRange { @in = Frame(25, 900000, false, 1000), @out = Frame(25, 900150, false, 1150) };

            Assert.True(TimecodeHelper.CreateTimecodeRange(range, Frame(25, 0, false), 3, out var timecodeRange));
            Assert.Equal(3, timecodeRange.Number);
            Assert.Equal("10:00:00:00", timecodeRange.InTimecodeString);
            Assert.Equal("10:00:06:00", timecodeRange.OutTimecodeString);
            Assert.Equal("00:00:06:00", timecodeRange.DurationString);
            Assert.Equal(1000UL, timecodeRange.InFramePosition);
            Assert.Equal(1150UL, timecodeRange.OutFramePosition);
        }

        [Fact]
        public void TimecodeRange_WithAZeroFrameRateOrNoCurrentFrame_IsRejected()
        {
            // The out frame has rate 0, so the call returns false and leaves the out value null. A
            // null current frame is rejected too.
            var range = new FrameInfoRange { @in = Frame(25, 0, false), @out = Frame(0, 0, false) };

            Assert.False(TimecodeHelper.CreateTimecodeRange(range, Frame(25, 0, false), 1, out var rejected));
            Assert.Null(rejected);
            Assert.False(TimecodeHelper.CreateTimecodeRange(new FrameInfoRange { @in = Frame(25, 0, false), @out = Frame(25, 1, false) }, null, 1, out _));
        }

        /// <summary>
        /// True only when all timecodes share one rate and one drop-frame flag. An empty list gives
        /// false.
        /// </summary>
        [Theory]
        [InlineData(new[] { 25, 25 }, new[] { false, false }, true)]
        [InlineData(new[] { 25, 30 }, new[] { false, false }, false)]
        [InlineData(new[] { 30, 30 }, new[] { true, false }, false)]
        [InlineData(new int[0], new bool[0], false)]
        public void SharesFrameRate_NeedsOneRateAndOneDropFrameSetting(int[] rates, bool[] dropFrames, bool expected)
        {
            var timecodes = new List<MresTimecode>();
            for (var i = 0; i < rates.Length; i++)
            {
                timecodes.Add(new MresTimecode((ushort)rates[i], 0, dropFrames[i]));
            }

            Assert.Equal(expected, TimecodeHelper.SharesFrameRate(timecodes));
        }

        [Fact]
        public void EarliestAndLatest_CompareFrameCounts_AndRejectAnEmptyList()
        {
            var early = new MresTimecode(25, 100, false);
            var late = new MresTimecode(25, 900, false);
            var timecodes = new List<MresTimecode> { new MresTimecode(25, 500, false), early, late };

            // Assert.Same confirms the original list entries are returned, not copies.
            Assert.Same(early, TimecodeHelper.GetEarliestTimecode(timecodes));
            Assert.Same(late, TimecodeHelper.GetLatestTimecode(timecodes));
            // Assert.Throws requires exactly Exception, so an empty or null list must throw that
            // base type and not a subclass.
            Assert.Throws<Exception>(() => TimecodeHelper.GetEarliestTimecode(new List<MresTimecode>()));
            Assert.Throws<Exception>(() => TimecodeHelper.GetLatestTimecode(null));
        }

        /// <summary>
        /// The base is frame 1000 at 25 fps, so 2 seconds is 50 frames. Counts 951 to 1049 are
        /// within range. 1050 is exactly 50 away and fails at 2 seconds but passes at 3 seconds (75
        /// frames).
        /// </summary>
        [Theory]
        [InlineData(1049, 2, true)]
        [InlineData(951, 2, true)]
        [InlineData(1050, 2, false)]
        [InlineData(1050, 3, true)]
        public void WithinFrameRange_AllowsLessThanTheGivenSecondsAtTheBaseRate(long frameCount, int seconds, bool expected)
        {
            var baseTimecode = new MresTimecode(25, 1000, false);

            Assert.Equal(expected, TimecodeHelper.TimecodesWithinFrameRange(baseTimecode, new List<MresTimecode> { new MresTimecode(25, frameCount, false) }, seconds));
        }
    }
}
