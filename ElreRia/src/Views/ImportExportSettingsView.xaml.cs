using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ImportExportSettingsView.xaml
    /// </summary>
    public partial class ImportExportSettingsView : UserControl
    {
        public ImportExportSettingsView()
        {
            InitializeComponent();
        }
    }
}
