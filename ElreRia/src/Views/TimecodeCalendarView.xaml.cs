/*
 * Prompt window with a date picker. When a TimecodeCalendarViewModel becomes its DataContext, each
 * of that view model's blackout dates is added to the picker as a blacked-out day.
 */
using ElreRia.ViewModels;
using System.Windows;
using System.Windows.Controls;
using mResUILibrary.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for TimecodeCalendarView.xaml
    /// </summary>
    public partial class TimecodeCalendarView : PromptWindow
    {
        private TimecodeCalendarViewModel _dataContext;

        /// <summary>
        /// Creates the window
        /// </summary>
        public TimecodeCalendarView() : base(false)
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var timecodeCalendarViewModel = DataContext as TimecodeCalendarViewModel;
            if (timecodeCalendarViewModel != null)
            {
                _dataContext = timecodeCalendarViewModel;
                // Dates are added, never cleared, so if the DataContext changes again, earlier
                // blackout dates stay on the picker.
                foreach (var date in _dataContext.BlackoutDates)
                {
                    // A range built from one date covers just that single day.
                    DatePicker.BlackoutDates.Add(new CalendarDateRange(date));
                }
            }
        }
    }
}
