/*
 * Code-behind for the wild record naming settings view; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace ElreRia.Views
{
    #region using

    #endregion

    /// <summary>
    /// Interaction logic for WildRecordNamingSettingsView.xaml
    /// </summary>
    public partial class WildRecordNamingSettingsView : UserControl
    {
        public WildRecordNamingSettingsView()
        {
            InitializeComponent();
        }
    }
}
