/*
 * Code-behind for a server settings form that filters and repairs what the user types into its
 * port, base folder and name text boxes. Preview handlers reject keystrokes before they reach a
 * box. Lost-focus handlers restore or replace the text once editing ends, and Enter or Escape in
 * the name box ends editing by clearing focus. Restoring an empty box reads the current value from
 * the view model captured in OnDataContextChanged, so that context must be set before any box
 * loses focus.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaction logic for FileAccelerationServerView.xaml
    /// </summary>
    public partial class FileAccelerationServerView : UserControl
    {
        /// <summary>
        /// Matches any run of non-digit characters, so typed input that contains one is rejected.
        /// </summary>
        private readonly Regex _numbersOnly = new Regex("[^0-9]+");
        private FileAccelerationServerViewModel _fileAccelerationServerViewModel;

        public FileAccelerationServerView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            FileAccelerationServerViewModel theViewModel = DataContext as FileAccelerationServerViewModel;
            if (theViewModel != null)
            {
                _fileAccelerationServerViewModel = (FileAccelerationServerViewModel) DataContext;
            }
        }

        private void OnPortPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void OnPortLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _fileAccelerationServerViewModel.Port.ToString();
            }
            else
            {
                int port;
                // Values that parse above 65535 become 80; for example, 70000 turns into 80. Text
                // that does not parse as an int is left as typed.
                if (int.TryParse(((TextBox) e.Source).Text, out port) && port > 65535)
                {
                    ((TextBox) e.Source).Text = 80.ToString();
                }
            }
        }

        private void OnBaseFolderPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = e.Text.Contains("\\");
        }

        private void OnNameLostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _fileAccelerationServerViewModel.Name;
            }
        }

        private void OnNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                // Clearing both logical and keyboard focus makes the box lose focus, which runs
                // OnNameLostFocus, and marking the key handled stops it from going further.
                DependencyObject scope = FocusManager.GetFocusScope(sender as DependencyObject);
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }
    }
}
