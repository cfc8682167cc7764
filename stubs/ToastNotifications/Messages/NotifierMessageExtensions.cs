// Stand-in for the message calls of ToastNotifications.Messages (ToastNotifications, not served
// here): information, error, warning and success messages, told apart by colour.
using System.Windows.Media;
using ToastNotifications.Core;

namespace ToastNotifications.Messages
{
    /// <summary>
    /// Shows the kinds of message on a <see cref="Notifier"/>.
    /// </summary>
    public static class NotifierMessageExtensions
    {
        private static readonly Brush InformationBrush = CreateBrush(0x1E, 0x6F, 0xB8);
        private static readonly Brush ErrorBrush = CreateBrush(0xC6, 0x28, 0x28);
        private static readonly Brush WarningBrush = CreateBrush(0xE0, 0x8A, 0x00);
        private static readonly Brush SuccessBrush = CreateBrush(0x2E, 0x7D, 0x32);

        public static void ShowInformation(this Notifier notifier, string message, MessageOptions displayOptions)
        {
            notifier.Notify(new NotificationBase(message, InformationBrush, displayOptions));
        }

        public static void ShowError(this Notifier notifier, string message, MessageOptions displayOptions)
        {
            notifier.Notify(new NotificationBase(message, ErrorBrush, displayOptions));
        }

        public static void ShowWarning(this Notifier notifier, string message, MessageOptions displayOptions)
        {
            notifier.Notify(new NotificationBase(message, WarningBrush, displayOptions));
        }

        public static void ShowSuccess(this Notifier notifier, string message, MessageOptions displayOptions)
        {
            notifier.Notify(new NotificationBase(message, SuccessBrush, displayOptions));
        }

        private static Brush CreateBrush(byte red, byte green, byte blue)
        {
            var brush = new SolidColorBrush(Color.FromRgb(red, green, blue));
            brush.Freeze();
            return brush;
        }
    }
}
