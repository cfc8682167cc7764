/*
 * Code-behind for a metadata profile editor that restricts the user value box to digits for
 * counter types. On key up, lost focus and combo box selection changes, it pushes the current user
 * metadata name and value back through the view model's setters. All handlers use the view model
 * cached from DataContext.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaktionslogik für MetadataProfileView.xaml
    /// </summary>
    public partial class MetadataProfileView
    {
        /// <summary>
        /// Matches any run of non-digits; a match sets Handled and blocks the typed text.
        /// </summary>
        readonly Regex _numbersOnly = new Regex("[^0-9]+");
        private MetadataProfileViewModel _metadataProfileViewModel;

        public MetadataProfileView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is MetadataProfileViewModel)
                _metadataProfileViewModel = (MetadataProfileViewModel)DataContext;
        }

        private void OnPreviewTextInputMetadataValue(object sender, TextCompositionEventArgs e)
        {
            // The type is read per keystroke, so switching the value type changes the filter at
            // once.
            if (_metadataProfileViewModel.UserMetadataValueType == MetadataValueType.Counter)
                e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void FileNameTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Workaround
            _metadataProfileViewModel.UserMetadataName = _metadataProfileViewModel.UserMetadataName;
            // Assigns each property its own current value, so whatever runs in those setters runs
            // again with unchanged data.
            _metadataProfileViewModel.UserMetadataValue = _metadataProfileViewModel.UserMetadataValue;
        }

        private void FileNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Workaround
            _metadataProfileViewModel.UserMetadataName = _metadataProfileViewModel.UserMetadataName;
            _metadataProfileViewModel.UserMetadataValue = _metadataProfileViewModel.UserMetadataValue;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Workaround
            _metadataProfileViewModel.UserMetadataName = _metadataProfileViewModel.UserMetadataName;
            _metadataProfileViewModel.UserMetadataValue = _metadataProfileViewModel.UserMetadataValue;
        }
    }
}
