// Stand-in for mResUILibrary.Controls.BorderlessWindow (in-house UI library, not available):
// a plain WPF window without the system frame.
using System.Windows;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// A window without border and title bar, shown in the middle of the screen.
    /// </summary>
    public class BorderlessWindow : Window
    {
        /// <summary>
        /// Creates a borderless, non-resizable window.
        /// </summary>
        public BorderlessWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
