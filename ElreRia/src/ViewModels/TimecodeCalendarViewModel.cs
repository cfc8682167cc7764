/*
 * Dialog for picking which recording date to use when an In or Out timecode occurs more than once.
 * The constructor sets the prompt texts for the timecode kind. It then builds a calendar range
 * from the first and last entries' dates and blacks out each day in between that has no entry. The
 * chosen date maps back to a timecode through SelectedTimecode, and Accept or Cancel close the
 * dialog with true or false.
 */
namespace ElreRia.ViewModels
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Caliburn.Micro;

    using log4net;

    using ElreRia.Model;

    #endregion

    public sealed class TimecodeCalendarViewModel : Screen
    {
        /// <summary>
        /// Candidate entries sharing one timecode text. The code reads timecodes[0], First and Last
        /// and treats First and Last as the earliest and latest dates, so it needs a non-empty list
        /// ordered by date with TimecodeDate set.
        /// </summary>
        private readonly List<MresTimecode> _timecodes;

        public TimecodeKind TimecodeKind
        {
            get;
            private set;
        }

        #region Constructors and Destructors

        public TimecodeCalendarViewModel(List<MresTimecode> timecodes, DateTime selectedDate, TimecodeKind timecodeKind)
        {
            TimecodeKind = timecodeKind;

            // Only In and Out timecodes have a date to choose. ClipDuration is rejected with an
            // ArgumentException.
            switch (TimecodeKind)
            {
                case TimecodeKind.InTimecode:
                    DisplayText = $"In Timecode {timecodes[0].Text} exists more than once in mRes";
                    SelectionText = "Please select the desired date that In Timecode was recorded:";
                    break;
                case TimecodeKind.OutTimecode:
                    DisplayText = $"Out Timecode {timecodes[0].Text} exists more than once in mRes";
                    SelectionText = "Please select the desired date that Out Timecode was recorded:";
                    break;
                case TimecodeKind.ClipDuration:
                    throw new ArgumentException("ClipDuration timecode cannot be used show calendar.");
            }
            
            SelectedDate = selectedDate;
            _timecodes = timecodes;
            // Must exist before CalculateAvailableDates, which adds to it.
            BlackoutDates = new ObservableCollection<DateTime>();
            DisplayName = "mRes Controller";
            CalculateAvailableDates();
        }

        #endregion

        #region Properties
        
        private ObservableCollection<DateTime> _blackoutDates;

        public ObservableCollection<DateTime> BlackoutDates
        {
            get { return _blackoutDates; }
            set
            {
                if (Equals(value, _blackoutDates))
                {
                    return;
                }

                _blackoutDates = value;
                NotifyOfPropertyChange(() => BlackoutDates);
            }
        }

        private DateTime _displayDateEnd;

        public DateTime DisplayDateEnd
        {
            get
            {
                return _displayDateEnd;
            }

            set
            {
                if (value.Equals(_displayDateEnd))
                {
                    return;
                }

                _displayDateEnd = value;
                NotifyOfPropertyChange(() => DisplayDateEnd);
            }
        }

        private DateTime _displayDateStart;

        public DateTime DisplayDateStart
        {
            get
            {
                return _displayDateStart;
            }

            set
            {
                if (value.Equals(_displayDateStart))
                {
                    return;
                }

                _displayDateStart = value;
                NotifyOfPropertyChange(() => DisplayDateStart);
            }
        }


        private string _displayText;

        public string DisplayText
        {
            get
            {
                return _displayText;
            }
            set
            {
                if (value == _displayText)
                {
                    return;
                }

                _displayText = value;
                NotifyOfPropertyChange(() => DisplayText);
            }
        }

        private DateTime _selectedDate;

        public DateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                if (value.Equals(_selectedDate))
                {
                    return;
                }

                _selectedDate = value;
                NotifyOfPropertyChange(() => SelectedDate);
                NotifyOfPropertyChange(() => SelectedTimecode);
            }
        }

        public MresTimecode SelectedTimecode
        {
            get
            {
                // Matches on year, month and day only, so the time of day on either side is
                // ignored. First throws InvalidOperationException when no entry falls on the
                // selected day.
                return _timecodes.First(x => x.TimecodeDate.Value.Year == SelectedDate.Date.Year && x.TimecodeDate.Value.Month == SelectedDate.Date.Month && x.TimecodeDate.Value.Day == SelectedDate.Date.Day);
            }
        }

        private string _selectionText;

        public string SelectionText
        {
            get
            {
                return _selectionText;
            }
            set
            {
                if (value == _selectionText)
                {
                    return;
                }

                _selectionText = value;
                NotifyOfPropertyChange(() => SelectionText);
            }
        }
        #endregion

        #region Public Methods and Operators
        
        public void Accept()
        {
            // Closes with a true dialog result; Cancel closes with false.
            TryCloseAsync(true);
        }
        
        public void Cancel()
        {
            TryCloseAsync(false);
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// Example: entries dated the 1st, 3rd and 5th give a range from the 1st to the 5th. The
        /// loop checks only the 2nd, 3rd and 4th and blacks out the 2nd and 4th. The end days are
        /// skipped because the first and last entries fall on them.
        /// </summary>
        private void CalculateAvailableDates()
        {
            DisplayDateStart = _timecodes.First().TimecodeDate.Value.Date;
            DisplayDateEnd = _timecodes.Last().TimecodeDate.Value.Date;

            var currentDay = DisplayDateStart.Date.AddDays(1);

            while (currentDay.Date <= DisplayDateEnd.Date.AddDays(-1))
            {
                // currentDay is always midnight, so comparing it with each entry's Date part
                // matches any time on that day.
                var isAvailable = _timecodes.Any(x => x.TimecodeDate.Value.Date == currentDay);

                if (!isAvailable)
                {
                    BlackoutDates.Add(currentDay);
                }

                currentDay = currentDay.AddDays(1);
            }
        }
        #endregion
    }
}
