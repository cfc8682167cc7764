using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// The clip start timecode element of the naming palette: the palette element (double click
    /// adds it, as in NamingElementView) and its format.
    /// </summary>
    public partial class ClipStartTimecodeNamingElementView : UserControl
    {
        public ClipStartTimecodeNamingElementView()
        {
            InitializeComponent();
        }
    }
}
