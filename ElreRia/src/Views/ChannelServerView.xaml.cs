/*
 * Code-behind that only loads the view's XAML layout when it is constructed.
 */
namespace ElreRia.Views
{
    public partial class ChannelServerView
    {
        public ChannelServerView()
        {
            InitializeComponent();
        }
    }
}
