/*
 * Checks that the timecode calendar limits its range to the days a timecode was recorded on,
 * blacks out the days between, maps a picked day to that day's frame, and rejects the clip
 * duration kind.
 */
using System;
using System.Collections.Generic;
using ElreRia.Model;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Channels
{
    public class TimecodeCalendarViewModelTests
    {
        private static MresTimecode OnDay(int day, ulong framePosition)
        {
            // All three timecodes differ only in their day and frame position.
            return new MresTimecode(25, 1000, false, new DateTime(2024, 5, day, 10, 0, 0), framePosition);
        }

        [Fact]
        public void ATimecodeRecordedOnSeveralDays_OffersOnlyThoseDays_AndThePickedDayGivesItsFrame()
        {
            var timecodes = new List<MresTimecode> { OnDay(3, 100), OnDay(6, 900), OnDay(8, 2000) };

            var viewModel = new TimecodeCalendarViewModel(timecodes, new DateTime(2024, 5, 8), TimecodeKind.InTimecode);
            // A time late in the day still selects that day's timecode, so the selection goes by
            // date alone.
            viewModel.SelectedDate = new DateTime(2024, 5, 6, 23, 59, 0);

            Assert.Equal(new DateTime(2024, 5, 3), viewModel.DisplayDateStart);
            Assert.Equal(new DateTime(2024, 5, 8), viewModel.DisplayDateEnd);
            // With days 3, 6 and 8 recorded, the range runs from 3 to 8, and the unrecorded days
            // 4, 5 and 7 are blacked out.
            Assert.Equal(new[] { new DateTime(2024, 5, 4), new DateTime(2024, 5, 5), new DateTime(2024, 5, 7) }, viewModel.BlackoutDates);
            Assert.Equal(900UL, viewModel.SelectedTimecode.FramePosition);
            // ClipDuration is not accepted as a kind: the constructor throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new TimecodeCalendarViewModel(timecodes, DateTime.Today, TimecodeKind.ClipDuration));
        }
    }
}
