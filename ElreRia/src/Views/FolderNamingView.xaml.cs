/*
 * Code-behind for a folder naming control. Enter or Escape in the name box drops focus, and a name
 * left empty when the box loses focus is reset to the view model's Name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaction logic for FolderNamingView.xaml
    /// </summary>
    public partial class FolderNamingView : UserControl
    {
        /// <summary>
        /// This is set only when the data context is a FolderNamingViewModel; OnNameLostFocus reads
        /// it.
        /// </summary>
        private FolderNamingViewModel _folderNamingViewModel;

        public FolderNamingView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FolderNamingViewModel theViewModel = DataContext as FolderNamingViewModel;
            if (theViewModel != null)
            {
                _folderNamingViewModel = (FolderNamingViewModel) DataContext;
            }
        }

        private void OnNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                // Clearing logical focus in the scope and keyboard focus ends the edit, so the
                // lost-focus check runs at once.
                DependencyObject scope = FocusManager.GetFocusScope(sender as DependencyObject);
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        private void OnNameLostFocus(object sender, RoutedEventArgs e)
        {
            // Only empty text is restored; text made of whitespace is kept.
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _folderNamingViewModel.Name;
            }
        }
    }
}
