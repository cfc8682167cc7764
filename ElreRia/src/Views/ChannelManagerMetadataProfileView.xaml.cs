/*
 * Code-behind that only loads this control's XAML layout; everything it shows comes from the
 * markup and its bindings.
 */
using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ChannelManagerMetadataProfileView.xaml
    /// </summary>
    public partial class ChannelManagerMetadataProfileView : UserControl
    {
        public ChannelManagerMetadataProfileView()
        {
            InitializeComponent();
        }
    }
}
