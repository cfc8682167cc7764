using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// One encoding of a clip and its targets.
    /// </summary>
    public partial class EncodingDetailsView : UserControl
    {
        public EncodingDetailsView()
        {
            InitializeComponent();
        }
    }
}
