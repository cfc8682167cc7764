/*
 * Code-behind for a timecode history page number text box. It caches the
 * PlayerTimecodeRangesGridViewModel data context and screens typed input, so only digits that form
 * a page number the view model accepts get through. It puts the view model's current page number
 * back when the box loses focus while empty, and it drops keyboard focus on Return or Escape.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using ElreRia.ViewModels.Player;

namespace ElreRia.Views.Player
{
    /// <summary>
    /// Interaction logic for PlayerTimecodeRangesGridView.xaml
    /// </summary>
    public partial class PlayerTimecodeRangesGridView
    {
        #region Private Members

        private PlayerTimecodeRangesGridViewModel _playerTimecodeRangesGridViewModel;
        /// <summary>
        /// Matches any run of non-digit characters, so typed text that matches is rejected
        /// outright.
        /// </summary>
        private readonly Regex _numbersOnly = new Regex("[^0-9]+");
        
        #endregion

        #region Construction

        public PlayerTimecodeRangesGridView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Event Handlers

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var dataContext = DataContext as PlayerTimecodeRangesGridViewModel;
            if (dataContext != null)
            {
                _playerTimecodeRangesGridViewModel = (PlayerTimecodeRangesGridViewModel)DataContext;
            }
        }

        private void OnTimecodeHistoryPageNumberLostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text is never left behind; the box is refilled with the view model's current
            // page number.
            if (string.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _playerTimecodeRangesGridViewModel.TimecodeHistoryPageNumber.ToString();
            }
        }
        
        private void OnTimecodeHistoryPageNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true stops the typed characters from reaching the text box.
            e.Handled = _numbersOnly.IsMatch(e.Text);
            
            if (!e.Handled)
            {
                int value;
                // The candidate text replaces the selection with the typed characters at the caret
                // position. For example, "1" typed over a selected "12" gives "1".
                var textBox = (TextBox)sender;
                string text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);
                // When parsing fails, value stays 0. An overlong entry such as "99999999999" is
                // one case, and 0 is then what the view model validates.
                int.TryParse(text, out value);
                e.Handled = !_playerTimecodeRangesGridViewModel.ValidateTimecodeHistoryPageNumber(value);
            }
        }

        private void OnTextBoxNumberPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                // Clearing the logical focus in the focus scope and then the keyboard focus makes
                // the box lose focus, as if the user had moved away.
                var focusScope = FocusManager.GetFocusScope((DependencyObject)sender);
                FocusManager.SetFocusedElement(focusScope, null);
                Keyboard.ClearFocus();
                // Marking the key handled keeps Return or Escape from reaching other handlers.
                e.Handled = true;
            }
        }
        
        #endregion
    }
}
