// Stand-in for mResUILibrary.Controls.PromptWindow (in-house UI library, not available):
// a plain WPF dialog window that sizes itself to its content.
using System.Windows;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Base of the small dialogs: centred on its owner, sized to its content, not in the taskbar.
    /// </summary>
    public class PromptWindow : Window
    {
        /// <summary>
        /// Creates the dialog window.
        /// </summary>
        /// <param name="canResize">Whether the user may resize the window.</param>
        public PromptWindow(bool canResize)
        {
            ResizeMode = canResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
        }
    }
}
