/*
 * Forwards clicks from buttons inside the channel's list rows to the ChannelViewModel held in
 * DataContext. Each handler recovers the clicked row's item from the sender's DataContext and
 * casts it to the type that command takes. Critical errors, clips, timecode ranges and camera
 * clips each get their own handler.
 */
using System.Windows;
using System.Windows.Controls;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// One channel of the channel manager. The buttons of the rows in its lists pass their row to
    /// the channel's commands.
    /// </summary>
    public partial class ChannelView : UserControl
    {
        public ChannelView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assumes the control's DataContext is a ChannelViewModel; the cast fails for any other
        /// object.
        /// </summary>
        private ChannelViewModel ChannelViewModel
        {
            get { return (ChannelViewModel)DataContext; }
        }

        /// <summary>
        /// Inside an item template an element inherits its row's item as DataContext, so the
        /// button's DataContext is that row; T must match the list's item type or the cast throws.
        /// </summary>
        private static T RowOf<T>(object sender)
        {
            return (T)((FrameworkElement)sender).DataContext;
        }

        private void OnDismissCriticalErrorClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.DismissCriticalError(RowOf<ICriticalError>(sender));
        }

        private void OnOpenClipDetailsClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.OpenClipDetails(RowOf<IClip>(sender));
        }

        private void OnShowWarningsClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.ShowWarnings(RowOf<IClip>(sender));
        }

        private void OnRecordAgainClipClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.RecordAgainClip(RowOf<IClip>(sender));
        }

        private void OnStopRecordingFromClipListClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.StopRecordingFromClipList(RowOf<IClip>(sender));
        }

        /// <summary>
        /// Timecode range rows carry TimecodeRange items, unlike the clip rows above, which carry
        /// IClip.
        /// </summary>
        private void OnRecordTimecodeRangeClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.RecordTimecodeRange(RowOf<TimecodeRange>(sender));
        }

        private void OnRecordCameraClipClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.RecordCameraClip(RowOf<CameraClipInfo>(sender));
        }

        private void OnStopCameraClipClick(object sender, RoutedEventArgs e)
        {
            ChannelViewModel.StopCameraClip(RowOf<CameraClipInfo>(sender));
        }
    }
}
