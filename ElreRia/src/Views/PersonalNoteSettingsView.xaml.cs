using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for PersonalNoteSettingsView.xaml
    /// </summary>
    public partial class PersonalNoteSettingsView : UserControl
    {
        public PersonalNoteSettingsView()
        {
            InitializeComponent();
        }
    }
}
