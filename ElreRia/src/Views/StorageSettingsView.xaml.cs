/*
 * Partial view class; its constructor just builds the XAML-declared content.
 */
namespace ElreRia.Views
{
    public partial class StorageSettingsView
    {
        public StorageSettingsView()
        {
            InitializeComponent();
        }
    }
}
