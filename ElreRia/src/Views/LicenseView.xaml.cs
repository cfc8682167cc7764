/*
 * Code-behind for a license window built on BorderlessWindow; it only loads its XAML.
 */
using mResUILibrary.Controls;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaktionslogik für LicenseView.xaml
    /// </summary>
    public partial class LicenseView : BorderlessWindow
    {
        public LicenseView()
        {
            InitializeComponent();
        }
    }
}
