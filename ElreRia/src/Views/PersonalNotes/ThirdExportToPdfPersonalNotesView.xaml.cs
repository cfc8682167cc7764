/*
 * Builds a WPF user control by loading its markup-defined layout; the constructor adds no other
 * behaviour.
 */
using System.Windows.Controls;

namespace ElreRia.Views.PersonalNotes
{
    /// <summary>
    /// Interaction logic for ThirdExportToPdfPersonalNotesView.xaml
    /// </summary>
    public partial class ThirdExportToPdfPersonalNotesView : UserControl
    {
        public ThirdExportToPdfPersonalNotesView()
        {
            InitializeComponent();
        }
    }
}
