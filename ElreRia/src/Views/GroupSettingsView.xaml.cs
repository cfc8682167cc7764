using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for GroupSettingsView.xaml
    /// </summary>
    public partial class GroupSettingsView : UserControl
    {
        public GroupSettingsView()
        {
            InitializeComponent();
        }
    }
}
