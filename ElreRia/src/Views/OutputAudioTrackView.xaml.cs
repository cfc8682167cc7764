using System.Windows.Controls;

namespace ElreRia.Views
{
    /// <summary>
    /// One SDI audio output: its button selects it, and a selected output shows the tracks that
    /// can be mixed onto it.
    /// </summary>
    public partial class OutputAudioTrackView : UserControl
    {
        public OutputAudioTrackView()
        {
            InitializeComponent();
        }
    }
}
