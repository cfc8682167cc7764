// Stand-in for ToastNotifications.Core.NotificationBase (ToastNotifications, not served here):
// one message shown by a notifier.
using System;
using System.Windows.Media;

namespace ToastNotifications.Core
{
    /// <summary>
    /// One message shown by a <see cref="Notifier"/>.
    /// </summary>
    public class NotificationBase
    {
        private readonly string _message;

        public NotificationBase(string message, Brush background, MessageOptions options)
        {
            _message = message;
            Background = background;
            Options = options;
        }

        /// <summary>
        /// The background colour, which tells the kind of message.
        /// </summary>
        public Brush Background { get; }

        /// <summary>
        /// The options the message was shown with; may be null.
        /// </summary>
        public MessageOptions Options { get; }

        /// <summary>
        /// When the message was shown, or when the mouse last left it.
        /// </summary>
        internal DateTime ShownAt { get; set; }

        /// <summary>
        /// Whether the mouse is over a message that freezes on mouse enter.
        /// </summary>
        internal bool IsFrozen { get; set; }

        /// <summary>
        /// The text of the message.
        /// </summary>
        public string GetMessage()
        {
            return _message;
        }
    }
}
