/*
 * The constructor loads the markup part of this partial view.
 */
namespace ElreRia.Views
{
    public partial class ServerStorageConnectionView
    {
        public ServerStorageConnectionView()
        {
            InitializeComponent();
        }
    }
}
