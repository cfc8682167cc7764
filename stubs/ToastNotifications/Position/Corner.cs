// Stand-in for ToastNotifications.Position.Corner (ToastNotifications, not served here): the
// corner of a control where messages are shown.
namespace ToastNotifications.Position
{
    /// <summary>
    /// The corner of the control at which the messages are placed.
    /// </summary>
    public enum Corner
    {
        /// <summary>
        /// The messages' bottom-left corner sits at the control's bottom-left corner.
        /// </summary>
        BottomLeft
    }
}
