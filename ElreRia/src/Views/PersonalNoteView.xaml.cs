using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for PersonalNoteView.xaml
    /// </summary>
    public partial class PersonalNoteView : UserControl
    {
        public PersonalNoteView()
        {
            InitializeComponent();
        }
    }
}
