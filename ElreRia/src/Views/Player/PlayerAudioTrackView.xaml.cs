/*
 * Code-behind for a user control that keeps a typed reference to its PlayerAudioTrackViewModel
 * data context and hands a left mouse button press to that view model's ToggleAudioTrack.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ElreRia.ViewModels.Player;

namespace ElreRia.Views.Player
{
    /// <summary>
    /// Interaction logic for PlayerAudioTrackView.xaml
    /// </summary>
    public partial class PlayerAudioTrackView : UserControl
    {
        #region Private Members

        /// <summary>
        /// Holds the last data context that was a PlayerAudioTrackViewModel; it is kept, not
        /// cleared, when the data context later becomes null or another type.
        /// </summary>
        private PlayerAudioTrackViewModel _playerAudioTrackViewModel;

        #endregion

        #region Construction

        public PlayerAudioTrackView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Event Handlers

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dataContext = DataContext as PlayerAudioTrackViewModel;
            if (dataContext != null)
            {
                _playerAudioTrackViewModel = (PlayerAudioTrackViewModel)DataContext;
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Needs a PlayerAudioTrackViewModel data context to have been set first, because the
            // field is null until then.
            _playerAudioTrackViewModel.ToggleAudioTrack();
        }

        #endregion
    }
}
