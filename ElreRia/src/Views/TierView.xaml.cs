/*
 * Keeps the TierViewModel from the DataContext and guards the tier editor's text boxes. Numeric
 * boxes refuse non-digit input on the preview event, before it reaches the text. Return or Escape
 * in the codec name box clears focus. Any numeric box left empty when it loses focus is refilled
 * from the view model's matching property, so a field is never left blank.
 */
using System.Windows.Input;

namespace ElreRia.Views
{
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using ViewModels;

    /// <summary>
    ///    Interaction logic for TierView.xaml
    /// </summary>
    public partial class TierView : UserControl
    {
        /// <summary>
        /// Matches any run of non-digits, so a match means the typed text must be rejected.
        /// </summary>
        private readonly Regex _numbersOnly = new Regex("[^0-9]+");
        /// <summary>
        /// Set only when the DataContext is a TierViewModel; the handlers below dereference it
        /// without a null check.
        /// </summary>
        private TierViewModel _tierViewModel;

        public TierView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var tierViewModel = DataContext as TierViewModel;
            if (tierViewModel != null)
            {
                _tierViewModel = (TierViewModel)DataContext;
            }
        }

        /// <summary>
        /// The hide button runs the same toggle as the show button, which the naming convention
        /// binds by its name.
        /// </summary>
        private void OnHideAdvancedOptionsClick(object sender, RoutedEventArgs e)
        {
            _tierViewModel.ToggleAdvancedOptionsVisibility();
        }

        private void OnNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled set to true swallows the input: typing "7" gives no match and is accepted,
            // while "7a" or "-" matches and is dropped.
            e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void OnCodecNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                // Clears both the logical focus within the scope and the keyboard focus so the box
                // really loses focus; marking the key handled keeps Return or Escape from reaching
                // other handlers.
                var focusScope = FocusManager.GetFocusScope((DependencyObject)sender);
                FocusManager.SetFocusedElement(focusScope, null);
                Keyboard.ClearFocus();

                e.Handled = true;
            }
        }

        private void OnVideoBitrateTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // e.Source is assumed to be a TextBox. If the user clears the video bitrate and tabs
            // away, the text is set back to the view model's VideoBitRate.
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _tierViewModel.VideoBitRate;
            }
        }

        private void OnAudioBitrateTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Same refill rule as above, using AudioBitRate.
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _tierViewModel.AudioBitRate;
            }
        }

        private void OnWidthTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Same refill rule, using Width.
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _tierViewModel.Width;
            }
        }

        private void OnHeightTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Same refill rule, using Height.
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _tierViewModel.Height;
            }
        }

        private void OnGopSizeTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Same refill rule, using GopSize.
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _tierViewModel.GopSize;
            }
        }

        private void OnVolumeTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Same refill rule, using Volume.
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _tierViewModel.Volume;
            }
        }
    }
}
