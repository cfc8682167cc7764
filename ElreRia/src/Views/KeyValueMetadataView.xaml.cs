/*
 * Code-behind for one key/value metadata entry whose value box accepts only digits when the view
 * model marks it as a counter. Enter or Escape drops focus from the box, and leaving it empty
 * restores the view model's Value for counters; button clicks are forwarded to the view model.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaktionslogik für KeyValueMetadataView.xaml
    /// </summary>
    public partial class KeyValueMetadataView
    {
        KeyValueMetadataViewModel _keyValueMetadataViewModel;
        readonly Regex _numbersOnly = new Regex("[^0-9]+");

        public KeyValueMetadataView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (DataContext is KeyValueMetadataViewModel)
                _keyValueMetadataViewModel = (KeyValueMetadataViewModel)DataContext;
        }

        private void OnMetadataValuePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // For non-counter types the input is never blocked; for counters any non-digit run
            // blocks it.
            if(_keyValueMetadataViewModel.IsCounterType)
                e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void OnMetadataValueLostFocus(object sender, RoutedEventArgs e)
        {
            // Only counters are refilled; an emptied non-counter value stays empty.
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text) && _keyValueMetadataViewModel.IsCounterType)
                ((TextBox) e.Source).Text = _keyValueMetadataViewModel.Value;
        }

        private void OnMetadataValuePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape) // Enter OR Esc
            {
                // Clearing logical and keyboard focus triggers the lost-focus handler above.
                var focusScope = FocusManager.GetFocusScope(sender as TextBox);
                FocusManager.SetFocusedElement(focusScope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The view is built by the metadata profile's list template, so its buttons call the view
        /// model here.
        /// </summary>
        private void OnResetCounterClick(object sender, RoutedEventArgs e)
        {
            _keyValueMetadataViewModel.ResetCounter();
        }

        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Forwards the delete click to CanDelete on the view model.
            _keyValueMetadataViewModel.CanDelete();
        }
    }
}
