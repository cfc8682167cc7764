/*
 * Builds the view from its XAML when constructed, and nothing more.
 */
namespace ElreRia.Views
{
    public partial class StorageStatusSettingsView
    {
        public StorageStatusSettingsView()
        {
            InitializeComponent();
        }
    }
}
