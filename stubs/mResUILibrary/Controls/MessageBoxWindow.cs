// Stand-in for mResUILibrary.Controls.MessageBoxWindow (in-house UI library, not available):
// a plain WPF message box window whose buttons carry the caller's labels.
using System.Windows;
using System.Windows.Controls;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Message box with Yes, No and Cancel buttons labelled by the caller. The button pressed is
    /// in <see cref="Result"/>; closing the window otherwise leaves <see cref="MessageBoxResult.None"/>.
    /// </summary>
    public class MessageBoxWindow : PromptWindow
    {
        private readonly MessageBoxUserControl _messageBoxUserControl;

        /// <summary>
        /// Creates the window; it is shown by the caller.
        /// </summary>
        public MessageBoxWindow(string message, MessageBoxImage image, string yesText, string noText, string cancelText)
            : base(false)
        {
            Title = MessageBoxCaption.For(image);
            _messageBoxUserControl = new MessageBoxUserControl(message, image);

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(12, 0, 12, 12)
            };
            buttons.Children.Add(CreateButton(yesText, MessageBoxResult.Yes, true, false));
            buttons.Children.Add(CreateButton(noText, MessageBoxResult.No, false, false));
            buttons.Children.Add(CreateButton(cancelText, MessageBoxResult.Cancel, false, true));

            var layout = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            layout.Children.Add(buttons);
            layout.Children.Add(_messageBoxUserControl);
            Content = layout;

            var owner = Application.Current?.MainWindow;
            if (owner != null && owner.IsVisible)
            {
                Owner = owner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// The answer: the button pressed, or what a caller set before closing the window.
        /// </summary>
        public MessageBoxResult Result { get; set; } = MessageBoxResult.None;

        /// <summary>
        /// The message text; it can change while the window is shown.
        /// </summary>
        public string Message
        {
            get { return _messageBoxUserControl.Message; }
            set { _messageBoxUserControl.Message = value; }
        }

        private Button CreateButton(string text, MessageBoxResult result, bool isDefault, bool isCancel)
        {
            var button = new Button
            {
                Content = text,
                MinWidth = 80,
                Padding = new Thickness(8, 2, 8, 2),
                Margin = new Thickness(6, 0, 0, 0),
                IsDefault = isDefault,
                IsCancel = isCancel
            };
            button.Click += (sender, e) =>
            {
                Result = result;
                Close();
            };
            return button;
        }
    }
}
