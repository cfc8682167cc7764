/*
 * Code-behind for the wild record naming view; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace ElreRia.Views
{
    #region using

    #endregion

    /// <summary>
    /// Interaction logic for WildRecordNamingView.xaml
    /// </summary>
    public partial class WildRecordNamingView : UserControl
    {
        public WildRecordNamingView()
        {
            InitializeComponent();
        }
    }
}
