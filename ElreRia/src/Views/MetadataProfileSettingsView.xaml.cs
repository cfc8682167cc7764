/*
 * Code-behind that only loads this settings page's XAML layout; its behaviour comes from the
 * markup and bindings.
 */
using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for MetadataProfileSettingsView.xaml
    /// </summary>
    public partial class MetadataProfileSettingsView : UserControl
    {
        public MetadataProfileSettingsView()
        {
            InitializeComponent();
        }
    }
}
