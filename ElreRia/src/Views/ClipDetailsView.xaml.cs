using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// The details of one clip: each encoding with its targets and files.
    /// </summary>
    public partial class ClipDetailsView : UserControl
    {
        public ClipDetailsView()
        {
            InitializeComponent();
        }
    }
}
