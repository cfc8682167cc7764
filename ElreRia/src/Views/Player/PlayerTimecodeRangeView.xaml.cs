/*
 * Code-behind for a user control that keeps a typed reference to its PlayerTimecodeRangeViewModel
 * data context and turns a left mouse button press into a seek to the start of that range.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ElreRia.ViewModels.Player;

namespace ElreRia.Views.Player
{
    /// <summary>
    /// Interaction logic for PlayerTimecodeRangeView.xaml
    /// </summary>
    public partial class PlayerTimecodeRangeView : UserControl
    {
        #region Private Members

        /// <summary>
        /// Set only when the data context is a PlayerTimecodeRangeViewModel; a later null or other
        /// data context leaves the previous value in place.
        /// </summary>
        private PlayerTimecodeRangeViewModel _playerTimecodeRangeViewModel;

        #endregion

        #region Construction

        public PlayerTimecodeRangeView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Event Handlers

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dataContext = DataContext as PlayerTimecodeRangeViewModel;
            if (dataContext != null)
            {
                _playerTimecodeRangeViewModel = (PlayerTimecodeRangeViewModel)DataContext;
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Depends on a PlayerTimecodeRangeViewModel data context already being set, since the
            // field starts out null.
            _playerTimecodeRangeViewModel.SeektoStartOfTimecodeRange();
        }

        #endregion
    }
}
