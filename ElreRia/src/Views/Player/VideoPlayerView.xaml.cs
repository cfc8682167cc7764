using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ElreRia.ViewModels.Player;

namespace ElreRia.Views.Player
{
    /// <summary>
    /// The remote player of a channel: the NDI monitor (ReceiveViewer, which the view model
    /// releases), the transport buttons, the position slider, the audio tracks and the timecode
    /// ranges.
    /// </summary>
    public partial class VideoPlayerView : UserControl
    {
        public VideoPlayerView()
        {
            InitializeComponent();
        }

        private void OnFramePositionSliderDragStarted(object sender, DragStartedEventArgs e)
        {
            ((VideoPlayerViewModel)DataContext).FramePositionSliderDragStarted();
        }

        private void OnFramePositionSliderDragCompleted(object sender, DragCompletedEventArgs e)
        {
            ((VideoPlayerViewModel)DataContext).FramePositionSliderDragCompleted();
        }
    }
}
