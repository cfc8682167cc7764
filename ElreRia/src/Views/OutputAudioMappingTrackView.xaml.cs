/*
 * Selects the output on a left button release and clears the view model's mapping selection once
 * the pointer has left both the items control and its popup. The two flags record where the
 * pointer is; each leave event starts a one-shot 100 ms timer that clears IsMappingSelected only
 * if the pointer has not meanwhile entered the other element, so moving from control to popup
 * keeps the mapping open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for OutputAudioMappingTrackView.xaml
    /// </summary>
    public partial class OutputAudioMappingTrackView
    {
        private OutputAudioMappingTrackViewModel _viewModel;
        private bool _enteredPopup;
        private bool _enteredControl;

        public OutputAudioMappingTrackView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext as OutputAudioMappingTrackViewModel != null)
            {
                _viewModel = (OutputAudioMappingTrackViewModel)DataContext;
            }
        }

        private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _viewModel.SelectOutput();
        }

        private void ItemsControl_MouseEnter(object sender, MouseEventArgs e)
        {
            _enteredControl = true;
        }

        private void ItemsControl_MouseLeave(object sender, MouseEventArgs e)
        {
            _enteredControl = false;

            // The delay gives the popup's MouseEnter time to set _enteredPopup while the pointer
            // crosses the gap; stopping in the first tick makes the timer fire once.
            var timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(100)};
            timer.Start();
            timer.Tick += (a, args) =>
            {
                timer.Stop();
                if (!_enteredPopup)
                {
                    _viewModel.IsMappingSelected = false;
                }
            };
        }

        private void AudioMappingTrackPopup_MouseEnter(object sender, MouseEventArgs e)
        {
            _enteredPopup = true;
        }

        private void AudioMappingTrackPopup_MouseLeave(object sender, MouseEventArgs e)
        {
            _enteredPopup = false;
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            timer.Start();
            timer.Tick += (a, args) =>
            {
                timer.Stop();
                // Mirrors the check in ItemsControl_MouseLeave, so moving back from popup to
                // control keeps the selection.
                if (!_enteredControl)
                {
                    _viewModel.IsMappingSelected = false;
                }
            };
        }
    }
}
