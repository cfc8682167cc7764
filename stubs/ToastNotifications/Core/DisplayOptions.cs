// Stand-in for ToastNotifications.Core.DisplayOptions (ToastNotifications, not served here):
// the look of the message window.
namespace ToastNotifications.Core
{
    /// <summary>
    /// Look of the window that holds the messages.
    /// </summary>
    public class DisplayOptions
    {
        /// <summary>
        /// Whether the messages stay above all other windows rather than above the application
        /// window only.
        /// </summary>
        public bool TopMost { get; set; }

        /// <summary>
        /// Width of the messages; 0 or less sizes them to their text.
        /// </summary>
        public double Width { get; set; }
    }
}
