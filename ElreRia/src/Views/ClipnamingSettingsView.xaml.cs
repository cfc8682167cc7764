/*
 * Code-behind for the clip naming settings view; it only loads its XAML layout.
 */
namespace ElreRia.Views
{
    public partial class ClipnamingSettingsView
    {
        public ClipnamingSettingsView()
        {
            InitializeComponent();
        }
    }
}
