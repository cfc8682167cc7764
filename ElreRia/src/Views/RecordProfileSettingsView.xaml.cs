/*
 * Code-behind whose constructor only loads the view's XAML-defined content.
 */
namespace ElreRia.Views
{
    public partial class RecordProfileSettingsView
    {
        public RecordProfileSettingsView()
        {
            InitializeComponent();
        }
    }
}
