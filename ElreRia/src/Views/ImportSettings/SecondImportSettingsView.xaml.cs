/*
 * Code-behind that only loads this import step's XAML layout; its behaviour comes from the markup
 * and bindings.
 */
using System.Windows.Controls;

namespace ElreRia.Views.ImportSettings
{
    /// <summary>
    /// Interaction logic for SecondImportSettingsView.xaml
    /// </summary>
    public partial class SecondImportSettingsView : UserControl
    {
        public SecondImportSettingsView()
        {
            InitializeComponent();
        }
    }
}
