/*
 * Code-behind that only loads this import step's XAML layout; its behaviour comes from markup and
 * bindings.
 */
using System.Windows.Controls;

namespace ElreRia.Views.ImportSettings
{
    /// <summary>
    /// Interaction logic for ThirdImportSettingsView.xaml
    /// </summary>
    public partial class ThirdImportSettingsView : UserControl
    {
        public ThirdImportSettingsView()
        {
            InitializeComponent();
        }
    }
}
