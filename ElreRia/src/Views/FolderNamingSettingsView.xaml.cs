using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for FolderNamingSettingsView.xaml
    /// </summary>
    public partial class FolderNamingSettingsView : UserControl
    {
        public FolderNamingSettingsView()
        {
            InitializeComponent();
        }
    }
}
