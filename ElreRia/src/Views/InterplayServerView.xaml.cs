/*
 * Code-behind for a server settings form that filters and repairs what is typed into its port,
 * base folder and name boxes. Key-level filters reject characters before they reach a box, and
 * lost-focus handlers restore values from the cached InterplayServerViewModel.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaktionslogik für InterplayServerView.xaml
    /// </summary>
    public partial class InterplayServerView
    {
        private InterplayServerViewModel _interplayServerViewModel;
        /// <summary>
        /// Matches any run of non-digits; setting Handled to true on a match blocks the input, so
        /// "7" passes and "a" is dropped.
        /// </summary>
        readonly Regex _numbersOnly = new Regex("[^0-9]+");

        public InterplayServerView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (DataContext is InterplayServerViewModel)
                _interplayServerViewModel = (InterplayServerViewModel)DataContext;
        }

        private void OnPortPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void OnPortLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
                ((TextBox)e.Source).Text = _interplayServerViewModel.Port.ToString();
            else
            {
                int port;
                if (int.TryParse(((TextBox)e.Source).Text, out port))
                {
                    // A parsed value above 65535 is replaced by 80, e.g. "70000" becomes "80".
                    if (port > 65535)
                        ((TextBox)e.Source).Text = 80.ToString();
                }
            }
        }

        private void OnBaseFolderPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text that contains a backslash.
            e.Handled = e.Text.Contains("\\");
        }

        private void OnNameLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
                ((TextBox)e.Source).Text = _interplayServerViewModel.Name;
        }

        private void OnNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Clearing both logical focus in the scope and keyboard focus makes the box lose
            // focus, so its lost-focus handler can restore an emptied name; Handled keeps the key
            // from going further.
            if (e.Key == Key.Return || e.Key == Key.Escape) // Enter OR Esc
            {
                var focusScope = FocusManager.GetFocusScope(sender as TextBox);
                FocusManager.SetFocusedElement(focusScope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }
    }
}
