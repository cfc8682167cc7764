// Stand-in for ToastNotifications.Core.MessageOptions (ToastNotifications, not served here):
// the options of one message.
using System;

namespace ToastNotifications.Core
{
    /// <summary>
    /// Options of one message.
    /// </summary>
    public class MessageOptions
    {
        /// <summary>
        /// Size of the message text; the default size when not set.
        /// </summary>
        public double? FontSize { get; set; }

        /// <summary>
        /// Whether the message stays while the mouse is over it; its lifetime starts again when
        /// the mouse leaves.
        /// </summary>
        public bool FreezeOnMouseEnter { get; set; }

        /// <summary>
        /// Whether the message has a close button.
        /// </summary>
        public bool ShowCloseButton { get; set; }

        /// <summary>
        /// Called when the user closes the message with its close button.
        /// </summary>
        public Action<NotificationBase> CloseClickAction { get; set; }
    }
}
