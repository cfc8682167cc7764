/*
 * Code-behind that only loads this PDF export step's XAML layout; its behaviour comes from the
 * markup and bindings.
 */
using System.Windows.Controls;

namespace ElreRia.Views.PersonalNotes
{
    /// <summary>
    /// Interaction logic for SecondExportToPdfPersonalNotesView.xaml
    /// </summary>
    public partial class SecondExportToPdfPersonalNotesView : UserControl
    {
        public SecondExportToPdfPersonalNotesView()
        {
            InitializeComponent();
        }
    }
}
