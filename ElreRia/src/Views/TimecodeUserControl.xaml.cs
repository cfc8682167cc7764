/*
 * Shows a timecode as text and switches to an editing text box on click or focus, where typed
 * digits are regrouped from the end into hours, minutes, seconds and frames. The visibility of
 * TimecodeTextBlock is the mode state that ToggleTimecodeEditingMode reads. Every edit key path
 * strips the separators, reformats the digits through FormatTimecodeInput and colours the border
 * from ValidateTimecodeInput. Losing focus, Enter, Escape or the unset action runs
 * ApplyTimecodeInput, which writes the Timecode dependency property. The change callback for that
 * property refreshes both text elements and keeps LastGoodTimecode, the value restored when an
 * edit ends with no digits.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ElreRia.Model;
using ElreRia.Utils;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    #region using

    #endregion

    /// <summary>
    /// Interaction logic for TimecodeUserControl.xaml
    /// </summary>
    public partial class TimecodeUserControl
    {
        /// <summary>
        /// Selects which calendar command OnShowCalendarButtonPressed runs; it has no change
        /// callback.
        /// </summary>
        public static DependencyProperty TimecodeKindProperty = DependencyProperty.Register(
            "TimecodeKind",
             typeof(TimecodeKind),
              typeof(TimecodeUserControl), new PropertyMetadata());
        /// <summary>
        /// Any assignment runs OnTitleChanged, which reveals the title grid and copies the value
        /// into the label.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title",
             typeof(string),
              typeof(TimecodeUserControl), new FrameworkPropertyMetadata(OnTitleChanged));

        /// <summary>
        /// OnTimecodeChanged pushes each non-null value into both text elements and updates
        /// LastGoodTimecode.
        /// </summary>
        public static DependencyProperty TimecodeProperty = DependencyProperty.Register(
            "Timecode",
             typeof(MresTimecode),
              typeof(TimecodeUserControl), new FrameworkPropertyMetadata(OnTimecodeChanged));

        /// <summary>
        /// When true, the key, text-input, click and focus handlers return early, so editing cannot
        /// be started or typed into through them.
        /// </summary>
        public static DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
             typeof(bool),
              typeof(TimecodeUserControl), new FrameworkPropertyMetadata());

        /// <summary>
        /// Set by EnableTimecodeEditing and cleared by DisableTimecodeEditing; the toggle itself
        /// decides from TimecodeTextBlock visibility, not from this value.
        /// </summary>
        public static DependencyProperty IsEditingProperty = DependencyProperty.Register(
            "IsEditing",
             typeof(bool),
              typeof(TimecodeUserControl), new FrameworkPropertyMetadata());

        public static DependencyProperty ShowCalendarProperty = DependencyProperty.Register(
             "ShowCalendar",
              typeof(bool),
               typeof(TimecodeUserControl), new FrameworkPropertyMetadata());

        /// <summary>
        /// Stored as int; the callback converts it to double and applies it to both the display
        /// block and the editing box.
        /// </summary>
        public static DependencyProperty TimecodeFontSizeProperty = DependencyProperty.Register(
            "TimecodeFontSize",
             typeof(int),
              typeof(TimecodeUserControl), new FrameworkPropertyMetadata(OnTimecodeFontSizeChanged));
        /// <summary>
        /// When true, ValidateTimecodeInput rejects any value under one frame, which turns the
        /// border red.
        /// </summary>
        public static DependencyProperty IsDurationProperty = DependencyProperty.Register(
             "IsDuration",
              typeof(bool),
               typeof(TimecodeUserControl), new FrameworkPropertyMetadata());

        /// <summary>
        /// Assigned only when the DataContext is a ChannelViewModel, and a later non-matching
        /// context leaves the previous one in place; the calendar handler calls into it.
        /// </summary>
        private ChannelViewModel _channelViewModel;
        /// <summary>
        /// Set by Enter and by the unset action so that ApplyTimecodeInput clears the timecode on
        /// empty input instead of restoring LastGoodTimecode; ApplyTimecodeInput resets it.
        /// </summary>
        private bool _enterPressed;

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public MresTimecode Timecode
        {
            get
            {
                return (MresTimecode)GetValue(TimecodeProperty);
            }
            set
            {
                SetValue(TimecodeProperty, value);
            }
        }

        /// <summary>
        /// Plain CLR property, so it takes no part in binding; it holds the last non-default
        /// timecode and is the fallback when an edit is abandoned.
        /// </summary>
        public MresTimecode LastGoodTimecode { get; set; }

        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }

        public bool ShowCalendar
        {
            get
            {
                return (bool)GetValue(ShowCalendarProperty);
            }
            set
            {
                SetValue(ShowCalendarProperty, value);
            }
        }

        public bool IsEditing
        {
            get
            {
                return (bool)GetValue(IsEditingProperty);
            }
            set
            {
                SetValue(IsEditingProperty, value);
            }
        }

        public int TimecodeFontSize
        {
            get
            {
                return (int)GetValue(TimecodeFontSizeProperty);
            }
            set
            {
                SetValue(TimecodeFontSizeProperty, value);
            }
        }
        public TimecodeKind TimecodeKind
        {
            get
            {
                return (TimecodeKind)GetValue(TimecodeKindProperty);
            }
            set
            {
                SetValue(TimecodeKindProperty, value);
            }
        }
        public bool IsDuration
        {
            get
            {
                return (bool)GetValue(IsDurationProperty);
            }
            set
            {
                SetValue(IsDurationProperty, value);
            }
        }

        #region public methods

        /// <summary>
        /// The dash placeholder stays visible until a Timecode value arrives through
        /// OnTimecodeChanged.
        /// </summary>
        public TimecodeUserControl()
        {
            InitializeComponent();
            TimecodeTextBlock.Text = "--:--:--:--";
            DataContextChanged += OnDataContextChanged;
        }

        public void ToggleTimecodeEditingMode()
        {
            if (TimecodeTextBlock.Visibility == Visibility.Visible)
            {
                EnableTimecodeEditing();
            }
            else
            {
                DisableTimecodeEditing();
            }
        }

        #endregion

        /// <summary>
        /// Starts each edit from a blank placeholder rather than the current value, with ';' before
        /// the frames for drop-frame timecodes, and a green border until validation says otherwise.
        /// </summary>
        public void EnableTimecodeEditing()
        {
            IsEditing = true;
            TimecodeTextBlock.Visibility = Visibility.Hidden;
            BorderEditing.Visibility = Visibility.Visible;
            BorderEditing.BorderBrush = Brushes.Green;
            TimecodeEditingTextBox.Text = "--:--:--" + (Timecode.DropFrame ? ";" : ":") + "--";
            // Focus is queued at Render priority so that it runs after the box has switched from
            // hidden to visible, since a hidden element cannot take keyboard focus.
            Dispatcher.BeginInvoke(new Action(() => Keyboard.Focus(TimecodeEditingTextBox)), System.Windows.Threading.DispatcherPriority.Render);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var channelViewModel = DataContext as ChannelViewModel;
            if (channelViewModel != null)
            {
                _channelViewModel = channelViewModel;
            }
        }

        #region local methods

        /// <summary>
        /// Commits whatever was typed, then returns to display mode unless a key handler already
        /// did.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            ApplyTimecodeInput();
            if (TimecodeTextBlock.Visibility != Visibility.Visible)
            {
                ToggleTimecodeEditingMode();
            }
        }

        /// <summary>
        /// Handles the control keys here; digit keys are left unhandled so they arrive at
        /// OnTimecodeEditingPreviewTextInput, and every other key is swallowed.
        /// </summary>
        private void OnTimecodeEditingTextPreviewKeyDown(
            object sender,
            KeyEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }
            if (e.Key == Key.Return)
            {
                // Flag is set before applying so that an Enter on a box with no digits clears the
                // timecode instead of restoring the previous one.
                _enterPressed = true;
                ApplyTimecodeInput();
                ToggleTimecodeEditingMode();
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Escape)
            {
                // The placeholder has no digits and _enterPressed is not set here, so
                // ApplyTimecodeInput restores LastGoodTimecode, or a default timecode when there
                // is none.
                TimecodeEditingTextBox.Text = "--:--:--" + (Timecode.DropFrame ? ";" : ":") + "--";
                ApplyTimecodeInput();
                ToggleTimecodeEditingMode();
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Back)
            {
                // Removes the last digit and regroups the rest, e.g. "1:23" becomes "123", then
                // "12", which is shown as "12".
                var editingText = TimecodeEditingTextBox.Text.Replace(":", "");
                editingText = editingText.Replace(";", "");
                editingText = editingText.Length > 0 ? editingText.Substring(0, editingText.Length - 1) : "";

                TimecodeEditingTextBox.Text = FormatTimecodeInput(editingText);

                BorderEditing.BorderBrush = GetBorderBrush();
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Decimal)
            {
                var editingText = TimecodeEditingTextBox.Text.Replace(":", "");
                editingText = editingText.Replace(";", "");
                // Appends two zeros, so the digits move up one group, e.g. "12" becomes "1200",
                // shown as "12:00".
                editingText = editingText + "00";
                TimecodeEditingTextBox.Text = FormatTimecodeInput(editingText);

                BorderEditing.BorderBrush = GetBorderBrush();
                e.Handled = true;
                return;
            }

            // Both digit rows and Tab pass through; anything else is marked handled so it never
            // reaches the text box.
            if ((e.Key < Key.D0 || e.Key > Key.D9) && e.Key != Key.Tab && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the new text from the typed characters and marks the event handled, so the
        /// TextBox never inserts them at the caret itself.
        /// </summary>
        private void OnTimecodeEditingPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }
            var editingText = TimecodeEditingTextBox.Text.Replace(":", "");
            editingText = editingText.Replace(";", "");
            // Example: "1:23" plus "4" gives "1234", which FormatTimecodeInput shows as "12:34".
            editingText = editingText + e.Text;
            TimecodeEditingTextBox.Text = FormatTimecodeInput(editingText);
            BorderEditing.BorderBrush = GetBorderBrush();
            e.Handled = true;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }

            ToggleTimecodeEditingMode();
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }

            ToggleTimecodeEditingMode();
        }

        /// <summary>
        /// Clears the timecode: the placeholder has no digits and _enterPressed is set, so
        /// ApplyTimecodeInput assigns a default timecode with the same frame rate and drop-frame
        /// setting and clears LastGoodTimecode.
        /// </summary>
        private void OnUnsetTimecodeClick(object sender, RoutedEventArgs e)
        {
            _enterPressed = true;
            TimecodeEditingTextBox.Text = "--:--:--" + (Timecode.DropFrame ? ";" : ":") + "--";
            ApplyTimecodeInput();
            ToggleTimecodeEditingMode();
            e.Handled = true;
        }

        /// <summary>
        /// Only in and out timecode kinds open a calendar; any other kind does nothing. Relies on
        /// _channelViewModel having been captured from the DataContext.
        /// </summary>
        private void OnShowCalendarButtonPressed(object sender, MouseButtonEventArgs e)
        {
            switch (TimecodeKind)
            {
                case TimecodeKind.InTimecode:
                    _channelViewModel.OpenCalendarForInTimecode();
                    break;
                case TimecodeKind.OutTimecode:
                    _channelViewModel.OpenCalendarForOutTimecode();
                    break;
            }
        }

        /// <summary>
        /// Red when ValidateTimecodeInput reports failure, green otherwise; the parsed timecode is
        /// thrown away here.
        /// </summary>
        private SolidColorBrush GetBorderBrush()
        {
            MresTimecode timecode;
            if (!ValidateTimecodeInput(out timecode))
            {
                return Brushes.Red;
            }
            return Brushes.Green;
        }

        private static void OnTimecodeFontSizeChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            double newValue = (int)e.NewValue;
            var c = d as TimecodeUserControl;
            if (c != null)
            {
                c.TimecodeEditingTextBox.FontSize = newValue;
                c.TimecodeTextBlock.FontSize = newValue;
            }
        }

        private static void OnTitleChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var c = d as TimecodeUserControl;
            if (c != null)
            {
                c.TitleGrid.Visibility = Visibility.Visible;
                c.TitleLabel.Content = e.NewValue;
            }
        }

        /// <summary>
        /// Null values are ignored, so the previous text stays on screen.
        /// </summary>
        private static void OnTimecodeChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }
            var c = d as TimecodeUserControl;
            var mtc = (MresTimecode)e.NewValue;
            if (c != null)
            {
                c.TimecodeTextBlock.Text = mtc.ToFriendlyString();
                c.TimecodeEditingTextBox.Text = mtc.ToFriendlyString();
                c.Timecode = mtc;
                // A default timecode clears LastGoodTimecode; any other value that differs from it
                // becomes the new LastGoodTimecode.
                if (c.LastGoodTimecode != null && c.Timecode.IsDefault)
                {
                    c.LastGoodTimecode = null;
                }
                else if (!c.Timecode.IsDefault && !c.Timecode.Equals(c.LastGoodTimecode))
                {
                    c.LastGoodTimecode = c.Timecode;
                }
            }
        }

        private void DisableTimecodeEditing()
        {
            TimecodeTextBlock.Visibility = Visibility.Visible;
            BorderEditing.Visibility = Visibility.Hidden;
            IsEditing = false;
        }

        /// <summary>
        /// Splits the digit string into two-character groups counted from its end (frames, seconds,
        /// minutes, hours) and drops empty leading groups; e.g. "12345" gives "1:23:45", with ';'
        /// before the frames when the timecode is drop-frame.
        /// </summary>
        private string FormatTimecodeInput(string value)
        {
            // Input longer than eight characters is cut back to eight, the width of the hh mm ss
            // ff groups.
            value = value.TruncateRight(8);
            var framesString = value.Right(2);
            var secondsString = value.Length > 2
                ? value.Right(4).Left(Math.Min(value.Length - 2, 2))
                : "";

            var minutesString = value.Length > 4
                ? value.Right(6).Left(Math.Min(value.Length - 4, 2))
                : "";

            var hourseString = value.Length > 6
                ? value.Right(8).Left(Math.Min(value.Length - 6, 2))
                : "";

            // The most significant non-blank group decides how many separators are written.
            if (!string.IsNullOrWhiteSpace(hourseString))
            {
                return string.Format(
                    "{0}:{1}:{2}{3}{4}",
                    hourseString,
                    minutesString,
                    secondsString,
                    Timecode.DropFrame ? ";" : ":",
                    framesString);
            }
            if (!string.IsNullOrWhiteSpace(minutesString))
            {
                return string.Format(
                    "{0}:{1}{2}{3}",
                    minutesString,
                    secondsString,
                    Timecode.DropFrame ? ";" : ":",
                    framesString);
            }
            if (!string.IsNullOrWhiteSpace(secondsString))
            {
                return string.Format(
                    "{0}{1}{2}",
                    secondsString,
                    Timecode.DropFrame ? ";" : ":",
                    framesString);
            }
            return framesString;
        }

        private bool TimecodeHasAnyNumber(string timecode)
        {
            return timecode.Any(char.IsDigit);
        }

        /// <summary>
        /// Commits the editing text. Input with no digits either clears the timecode or restores
        /// LastGoodTimecode, depending on _enterPressed. Otherwise it parses the text and assigns
        /// the result.
        /// </summary>
        private void ApplyTimecodeInput()
        {
            if (!TimecodeHasAnyNumber(TimecodeEditingTextBox.Text))
            {
                if (_enterPressed)
                {
                    Timecode = new MresTimecode(Timecode.FrameRate, Timecode.DropFrame);
                    LastGoodTimecode = null;
                    _enterPressed = false;
                }
                else
                {
                    Timecode = LastGoodTimecode ?? new MresTimecode(Timecode.FrameRate, Timecode.DropFrame);
                }
                return;
            }

            MresTimecode mtimecode;
            // The return value is ignored, so a failed validation still assigns its substitute:
            // the timecode_fixer result, or a default timecode for a zero duration.
            ValidateTimecodeInput(out mtimecode);
            // Compared through Text so that a re-entered identical value does not reassign the
            // property or overwrite LastGoodTimecode.
            if (mtimecode.Text != Timecode.Text)
            {
                Timecode = mtimecode;
                TimecodeTextBlock.Text = Timecode.ToFriendlyString();
                TimecodeEditingTextBox.Text = Timecode.ToFriendlyString();
                LastGoodTimecode = Timecode;
            }
            if (_enterPressed)
            {
                _enterPressed = false;
            }
        }

        /// <summary>
        /// Turns the editing text into hours, minutes, seconds and frames and builds an
        /// MresTimecode with the current frame rate, drop-frame flag, date and frame position;
        /// returns false, with a substitute value, when the input is unusable.
        /// </summary>
        private bool ValidateTimecodeInput(out MresTimecode mtimecode)
        {
            var inputText = TimecodeEditingTextBox.Text.Replace(":", "");
            // Dashes count as zeros, so the untouched placeholder parses as "00000000", a zero
            // timecode, which fails only when IsDuration is set.
            inputText = inputText.Replace("-", "0");
            inputText = inputText.Replace(";", "");
            inputText = inputText.TruncateRight(8);

            // Because dashes became zeros, this is reached only when nothing but separators is
            // left, e.g. an empty box.
            if (!TimecodeHasAnyNumber(inputText))
            {
                mtimecode = new MresTimecode(Timecode.FrameRate, Timecode.DropFrame);
                return false;
            }

            // Example: "1234" gives frames 34, seconds 12, minutes 0 and hours 0.
            var frames = inputText.Right(2).ConvertTo<byte>();
            var seconds = inputText.Length > 2
                ? inputText.Right(4).Left(Math.Min(inputText.Length - 2, 2)).ConvertTo<byte>()
                : (byte)00;

            var minutes = inputText.Length > 4
                ? inputText.Right(6).Left(Math.Min(inputText.Length - 4, 2)).ConvertTo<byte>()
                : (byte)00;

            var hourse = inputText.Length > 6
                ? inputText.Right(8).Left(Math.Min(inputText.Length - 6, 2)).ConvertTo<byte>()
                : (byte)00;

            try
            {
                mtimecode = new MresTimecode(Timecode.FrameRate, hourse, minutes, seconds, frames, Timecode.DropFrame, Timecode.TimecodeDate, Timecode.FramePosition);
                //mark bad input with red, for Duration should be not be zero
                if (IsDuration && mtimecode.FrameCount < 1)
                {
                    mtimecode = new MresTimecode(Timecode.FrameRate, Timecode.DropFrame);
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception from the constructor falls back to timecode_fixer on the same
                // fields, keeps the date and frame position, and reports failure.
                mtimecode = new MresTimecode(ValvaVik.MTimecodeUtils.timecode_fixer(Timecode.FrameRate, hourse, minutes, seconds, frames, Timecode.DropFrame), Timecode.TimecodeDate, Timecode.FramePosition);
                return false;
            }
        }
        #endregion
    }
}
