// Stand-in for mResUILibrary.Controls.MessageBoxUserControl (in-house UI library, not available):
// the icon and text of a message box, and the conversion of a system icon into a WPF image.
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Shows a message box icon beside its message text.
    /// </summary>
    public class MessageBoxUserControl : UserControl
    {
        private readonly TextBlock _messageTextBlock;

        /// <summary>
        /// Creates the control with the icon for <paramref name="image"/> and the given message.
        /// </summary>
        public MessageBoxUserControl(string message, MessageBoxImage image)
        {
            var panel = new DockPanel { Margin = new Thickness(12) };
            var icon = GetIcon(image);
            if (icon != null)
            {
                var iconImage = new System.Windows.Controls.Image
                {
                    Source = ToImageSource(icon),
                    Width = 32,
                    Height = 32,
                    Margin = new Thickness(0, 0, 12, 0),
                    VerticalAlignment = VerticalAlignment.Top
                };
                DockPanel.SetDock(iconImage, Dock.Left);
                panel.Children.Add(iconImage);
            }

            _messageTextBlock = new TextBlock
            {
                Text = message,
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 450,
                VerticalAlignment = VerticalAlignment.Center
            };
            panel.Children.Add(_messageTextBlock);
            Content = panel;
        }

        /// <summary>
        /// The text shown beside the icon.
        /// </summary>
        public string Message
        {
            get { return _messageTextBlock.Text; }
            set { _messageTextBlock.Text = value; }
        }

        /// <summary>
        /// Converts a Windows icon into a frozen WPF image source.
        /// </summary>
        public static ImageSource ToImageSource(Icon icon)
        {
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            bitmapSource.Freeze();
            return bitmapSource;
        }

        private static Icon GetIcon(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return SystemIcons.Error;
                case MessageBoxImage.Warning:
                    return SystemIcons.Warning;
                case MessageBoxImage.Question:
                    return SystemIcons.Question;
                case MessageBoxImage.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }
    }
}
