/*
 * Code-behind for a general settings form whose numeric text boxes accept digits only and are
 * checked when they lose focus. Each lost-focus handler puts the view model's current value back
 * into an empty box, and otherwise caps the parsed number at that field's limit. Enter or Escape
 * clears focus, which triggers the same checks. The view model is taken from the data context and
 * must be present before any box loses focus.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaction logic for GeneralSettingsView.xaml
    /// </summary>
    public partial class GeneralSettingsView : UserControl
    {
        /// <summary>
        /// Any run of non-digit characters matches, so the preview handler drops typed text that
        /// contains one.
        /// </summary>
        private readonly Regex _numbersOnly = new Regex("[^0-9]+");
        private GeneralSettingsViewModel _generalSettingsViewModel;

        public GeneralSettingsView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            GeneralSettingsViewModel theViewModel = DataContext as GeneralSettingsViewModel;
            if (theViewModel != null)
            {
                _generalSettingsViewModel = theViewModel;
            }
        }

        private void OnNumericTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void OnNumericTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                // Dropping both logical and keyboard focus ends editing and raises LostFocus on
                // the box, which runs its limit check.
                DependencyObject scope = FocusManager.GetFocusScope(sender as DependencyObject);
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        private void OnSeamlessOverlapTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _generalSettingsViewModel.SeamlessOverlap.ToString();
            }
            else
            {
                int value;
                // Parsed values above 180 are replaced by 180; for example, 250 becomes 180. Text
                // too long to fit an int fails TryParse and stays as typed.
                if (int.TryParse(((TextBox) e.Source).Text, out value) && value > 180)
                {
                    ((TextBox) e.Source).Text = 180.ToString();
                }
            }
        }

        private void OnJumpBackTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _generalSettingsViewModel.JumpBackSeconds.ToString();
            }
            else
            {
                int value;
                // This follows the same pattern with a cap of 20, so 35 becomes 20.
                if (int.TryParse(((TextBox) e.Source).Text, out value) && value > 20)
                {
                    ((TextBox) e.Source).Text = 20.ToString();
                }
            }
        }

        private void OnDefaultThresholdLimitTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _generalSettingsViewModel.DefaultThresholdLimit.ToString();
            }
            else
            {
                int value;
                // The cap here is 100, so 150 becomes 100.
                if (int.TryParse(((TextBox) e.Source).Text, out value) && value > 100)
                {
                    ((TextBox) e.Source).Text = 100.ToString();
                }
            }
        }

        private void OnSOAPTimeoutInSecondsTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _generalSettingsViewModel.SOAPTimeoutInSeconds.ToString();
            }
            else
            {
                int value;
                // Unlike the other fields, this one also has a lower bound, so the value ends up
                // between 5 and 120; for example, 3 becomes 5 and 300 becomes 120. Both tests use
                // the same parsed value, so at most one of them rewrites the text.
                if (int.TryParse(((TextBox) e.Source).Text, out value))
                {
                    if (value > 120)
                    {
                        ((TextBox) e.Source).Text = 120.ToString();
                    }
                    if (value < 5)
                    {
                        ((TextBox) e.Source).Text = 5.ToString();
                    }
                }
            }
        }
    }
}
