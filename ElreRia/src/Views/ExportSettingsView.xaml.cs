using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ExportSettingsView.xaml
    /// </summary>
    public partial class ExportSettingsView : UserControl
    {
        public ExportSettingsView()
        {
            InitializeComponent();
        }
    }
}
