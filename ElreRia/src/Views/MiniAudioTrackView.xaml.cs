/*
 * Keeps a typed reference to the MiniAudioTrackViewModel whenever the control's DataContext is set
 * to one; the control has no other code-behind logic.
 */
using System.Windows;
using System.Windows.Controls;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for MiniAudioTrackView.xaml
    /// </summary>
    public partial class MiniAudioTrackView : UserControl
    {
        private MiniAudioTrackViewModel _audioTrackViewModel;

        public MiniAudioTrackView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of another type, or null, leaves the earlier reference in place.
            if (DataContext as MiniAudioTrackViewModel != null)
            {
                _audioTrackViewModel = (MiniAudioTrackViewModel) DataContext;
            }
        }
    }
}
