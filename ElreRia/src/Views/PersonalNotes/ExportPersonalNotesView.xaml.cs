/*
 * Code-behind that only loads this export view's XAML layout; its behaviour comes from the markup
 * and bindings.
 */
using System.Windows.Controls;

namespace ElreRia.Views.PersonalNotes
{
    /// <summary>
    /// Interaction logic for ExportPersonalNotesView.xaml
    /// </summary>
    public partial class ExportPersonalNotesView : UserControl
    {
        public ExportPersonalNotesView()
        {
            InitializeComponent();
        }
    }
}
