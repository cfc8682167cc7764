using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ClipnamingView.xaml
    /// </summary>
    public partial class ClipnamingView : UserControl
    {
        public ClipnamingView()
        {
            InitializeComponent();
        }
    }
}
