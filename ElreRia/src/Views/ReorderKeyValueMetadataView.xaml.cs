using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ReorderKeyValueMetadataView.xaml: a metadata row as shown while the
    /// metadata profile is reordered by drag and drop.
    /// </summary>
    public partial class ReorderKeyValueMetadataView : UserControl
    {
        public ReorderKeyValueMetadataView()
        {
            InitializeComponent();
        }
    }
}
