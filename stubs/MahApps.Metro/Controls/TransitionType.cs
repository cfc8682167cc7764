// Stand-in for MahApps.Metro.Controls.TransitionType (MahApps.Metro, not served here): the
// direction in which a wizard moves to its next page.
namespace MahApps.Metro.Controls
{
    /// <summary>
    /// The direction of the transition between two pages.
    /// </summary>
    public enum TransitionType
    {
        /// <summary>
        /// The new page comes in from the right, moving left (forward).
        /// </summary>
        Left,

        /// <summary>
        /// The new page comes in from the left, moving right (back).
        /// </summary>
        Right
    }
}
