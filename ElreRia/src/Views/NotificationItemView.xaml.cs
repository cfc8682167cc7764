using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// One notification: who sent it, when, the message, and a button that removes it.
    /// </summary>
    public partial class NotificationItemView : UserControl
    {
        public NotificationItemView()
        {
            InitializeComponent();
        }
    }
}
