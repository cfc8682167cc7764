/*
 * Represents one output that can be selected and disabled, and shows a label, tooltip and brushes
 * derived from those two flags. It also keeps two parallel per-track lists, mini tracks and player
 * tracks, which are always rebuilt together so that one position refers to the same track in both.
 * Selection changes go through SelectOutput, which reports an output that has just been selected
 * to the parent SdiOutputViewModel through CheckSelected. The parent, the channel index and the
 * output index are also passed to every player track it creates.
 */
using Caliburn.Micro;
using ElreRia.ViewModels.Player;
using System.Windows.Media;

namespace ElreRia.ViewModels
{
    public class OutputAudioTrackViewModel : Screen
    {
        private readonly int _outputTrackIndex;
        private readonly SdiOutputViewModel _parent;
        private bool _disabled;
        private bool _selected;

        public BindableCollection<MiniAudioTrackViewModel> MiniAudioTracksCollection { get; private set; }
        public BindableCollection<PlayerAudioTrackViewModel> AudioTracksCollection { get; private set; }

        public SolidColorBrush BorderBrush => GetBorderBrush();

        public SolidColorBrush TextColor => GetTextColor();

        public SolidColorBrush BackgroundColor => GetBackgroundColor();

        public int OutputTrackIndex => _outputTrackIndex;

        public bool IsDisabled
        {
            get { return _disabled; }
            set
            {
                if (_disabled == value)
                {
                    return;
                }

                // Leaving a disabled output selected would hide it from the selection logic, so
                // disabling first toggles it off through SelectOutput; the IsSelected setter still
                // accepts this because _disabled is only set afterwards.
                if (value && IsSelected)
                {
                    SelectOutput();
                }
                _disabled = value;
                NotifyOfPropertyChange(() => IsDisabled);
                NotifyOfPropertyChange(() => TextColor);
                NotifyOfPropertyChange(() => BackgroundColor);
                NotifyOfPropertyChange(() => BorderBrush);
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool IsSelected
        {
            get { return _selected; }
            set
            {
                // A disabled output rejects every selection change, so SelectOutput on a disabled
                // output leaves it unselected and never reaches CheckSelected.
                if (_selected == value || _disabled)
                {
                    return;
                }
                _selected = value;
                NotifyOfPropertyChange(() => IsSelected);
                NotifyOfPropertyChange(() => TextColor);
                NotifyOfPropertyChange(() => BackgroundColor);
                NotifyOfPropertyChange(() => BorderBrush);
            }
        }

        public string OutputTooltip
        {
            get
            {
                if (_disabled)
                {
                    return "Cannot mix audio tracks from different channels for the same output.";
                }
                return "Select audio tracks to mix on output " + OutputTrackIndex;
            }
        }

        public string Label
        {
            get
            {
                // For an output index of 3 this yields "O3".
                return "O" + _outputTrackIndex;
            }
        }

        public OutputAudioTrackViewModel(int outputTrackIndex, SdiOutputViewModel parent, int audioTrackNumber, int channelIndex)
        {
            _parent = parent;
            _outputTrackIndex = outputTrackIndex;
            IsDisabled = false;
            IsSelected = false;
            MiniAudioTracksCollection = new BindableCollection<MiniAudioTrackViewModel>();
            AudioTracksCollection = new BindableCollection<PlayerAudioTrackViewModel>();
            InitCollections(audioTrackNumber, channelIndex);
        }

        public void SelectOutput()
        {
            // The toggle is read back before reporting, because the setter may have refused it.
            // The parent is told only when the output ends up selected, not when it is deselected.
            IsSelected = !IsSelected;
            if (IsSelected)
            {
                _parent.CheckSelected(OutputTrackIndex);
            }
        }

        public void SetAudioTrack(int trackIndex, bool value)
        {
            // Only the upper bound is checked, and only against the mini list. Both lists are
            // built to the same length, so an index below that count is valid for the player list
            // too. A negative index is not caught here.
            if (trackIndex >= MiniAudioTracksCollection.Count)
            {
                return;
            }

            MiniAudioTracksCollection[trackIndex].IsSelected = value;
            // The player track is muted exactly when its mini track is not selected. For example,
            // SetAudioTrack(1, true) selects the second mini track and unmutes the second player
            // track.
            AudioTracksCollection[trackIndex].IsAudioTrackMuted = !MiniAudioTracksCollection[trackIndex].IsSelected;
        }

        public void UpdateAudioTracks(int audioTrackNumber, int channelIndex)
        {
            // The lists are rebuilt only when the track count changes, so a call with the same
            // count but a different channelIndex keeps the existing items and their channel. Going
            // from 4 to 8 tracks discards all mini selections and mute states, because every item
            // is created anew.
            if (audioTrackNumber == AudioTracksCollection.Count)
            {
                return;
            }

            InitCollections(audioTrackNumber, channelIndex);
        }

        private void InitCollections(int audioTrackNumber, int channelIndex)
        {
            // Both lists are cleared and refilled in the same order, which keeps them the same
            // length. Each item gets i + 1 as its first argument, so position 0 holds the item
            // constructed with 1.
            MiniAudioTracksCollection.Clear();
            AudioTracksCollection.Clear();
            for (int i = 0; i < audioTrackNumber; i++)
            {
                var track = new MiniAudioTrackViewModel(i + 1, false);
                MiniAudioTracksCollection.Add(track);
            }

            for (int i = 0; i < audioTrackNumber; i++)
            {
                var track = new PlayerAudioTrackViewModel(i + 1, true, _parent, channelIndex, _outputTrackIndex, true);
                AudioTracksCollection.Add(track);
            }
        }

        /// <summary>
        /// In all three brush getters, disabled takes precedence over selected, and each read
        /// returns a new brush instance. Text is black on the disabled and selected backgrounds and
        /// white on the default gray.
        /// </summary>
        private SolidColorBrush GetBorderBrush()
        {
            if (_disabled)
            {
                return new SolidColorBrush(Colors.DarkSlateGray);
            }
            if (_selected)
            {
                return new SolidColorBrush(Colors.LightGray);
            }
            return new SolidColorBrush(Colors.Gray);
        }

        private SolidColorBrush GetTextColor()
        {
            if (_disabled)
            {
                return new SolidColorBrush(Colors.Black);
            }
            if (_selected)
            {
                return new SolidColorBrush(Colors.Black);
            }
            return new SolidColorBrush(Colors.White);
        }

        private SolidColorBrush GetBackgroundColor()
        {
            if (_disabled)
            {
                return new SolidColorBrush(Colors.DarkSlateGray);
            }
            if (_selected)
            {
                return new SolidColorBrush(Colors.LightGray);
            }
            return new SolidColorBrush(Colors.Gray);
        }
    }
}
