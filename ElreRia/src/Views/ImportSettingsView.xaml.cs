using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ImportSettingsView.xaml
    /// </summary>
    public partial class ImportSettingsView : UserControl
    {
        public ImportSettingsView()
        {
            InitializeComponent();
        }
    }
}
