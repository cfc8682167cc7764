using System.Windows;

namespace ElreRia.Views
{
    /// <summary>
    /// The main window: shows the shell's active screen in <c>ActiveItem</c>.
    /// </summary>
    public partial class ShellView : Window
    {
        /// <summary>
        /// Only loads the XAML; the shell view model drives the window.
        /// </summary>
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
