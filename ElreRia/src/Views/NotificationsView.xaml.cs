/*
 * Limits numeric text boxes to digits, clears their focus on Return or Escape, and hands mouse
 * wheel input from an inner scroll viewer to its parent.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for NotificationsView.xaml
    /// </summary>
    public partial class NotificationsView : UserControl
    {
        /// <summary>
        /// Matches any run of non-digits, so any match means the input holds something other than
        /// 0-9.
        /// </summary>
        readonly Regex _numbersOnly = new Regex("[^0-9]+");

        public NotificationsView()
        {
            InitializeComponent();
        }

        private void OnTextBoxNumberPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                var scope = FocusManager.GetFocusScope(sender as DependencyObject);
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        private void OnPageNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // True rejects the input: "7" passes, while "a" or "7a" is blocked.
            e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                try
                {
                    // Handling the original keeps this viewer from scrolling; the copy raised on
                    // the parent lets an outer scroller move instead, and on any exception the
                    // wheel is just consumed.
                    e.Handled = true;
                    var eventArguments = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                    eventArguments.RoutedEvent = MouseWheelEvent;
                    eventArguments.Source = sender;

                    var parent = ((Control)sender).Parent as UIElement;
                    parent.RaiseEvent(eventArguments);
                }
                catch
                {
                }
            }
        }
    }
}
