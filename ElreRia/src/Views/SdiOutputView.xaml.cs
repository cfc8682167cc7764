using System.Windows;
using System.Windows.Controls;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// The SDI output of a channel: the channel's video and audio on the output or off, the audio
    /// mapping commands and the eight outputs.
    /// </summary>
    public partial class SdiOutputView : UserControl
    {
        public SdiOutputView()
        {
            InitializeComponent();
        }

        private SdiOutputViewModel SdiOutputViewModel
        {
            get { return (SdiOutputViewModel)DataContext; }
        }

        /// <summary>
        /// Any index above 0 stands for this channel; 0 is off.
        /// </summary>
        private void OnSelectVideoChannelClick(object sender, RoutedEventArgs e)
        {
            SdiOutputViewModel.SelectVideoChannel(1);
        }

        private void OnVideoOffClick(object sender, RoutedEventArgs e)
        {
            SdiOutputViewModel.SelectVideoChannel(0);
        }

        private void OnSelectAudioChannelClick(object sender, RoutedEventArgs e)
        {
            SdiOutputViewModel.SelectAudioChannel(1);
        }

        private void OnAudioOffClick(object sender, RoutedEventArgs e)
        {
            SdiOutputViewModel.SelectAudioChannel(0);
        }
    }
}
