/*
 * Represents one selectable output of an audio mapping for a tier. It keeps a selected flag and a
 * disabled flag; the disabled flag freezes selection and takes precedence in the border, text and
 * background brushes. Selecting an output through SelectOutput reports the output index to the
 * parent tier. For each input audio track it builds one mini track and one player track at the
 * same position. SetAudioTrack keeps the two in step, with the player track muted whenever the
 * mini track is unselected.
 */
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.ViewModels.Player;

namespace ElreRia.ViewModels
{
    public class OutputAudioMappingTrackViewModel : Screen
    {
        /// <summary>
        /// _disabled blocks changes to _selected and is checked before _selected when brushes are
        /// chosen.
        /// </summary>
        private bool _disabled;
        private bool _selected;
        private bool _staysOpen;

        private readonly TierViewModel _parent;
        private readonly int _outputTrackIndex;

        /// <summary>
        /// InitCollections fills this and AudioTracksCollection with the same count, so
        /// SetAudioTrack uses one index for both.
        /// </summary>
        public BindableCollection<MiniAudioTrackViewModel> MiniAudioTracksCollection { get; private set; }
        public BindableCollection<PlayerAudioTrackViewModel> AudioTracksCollection { get; private set; }


        public SolidColorBrush BorderBrush
        {
            get { return GetBorderBrush(); }
        }

        public SolidColorBrush TextColor
        {
            get { return GetTextColor(); }
        }

        public SolidColorBrush BackgroundColor
        {
            get { return GetBackgroundColor(); }
        }

        public int OutputTrackIndex
        {
            get
            {
                return _outputTrackIndex;
            }
        }

        public bool StaysOpen
        {
            get
            {
                return _staysOpen;
            }
            set { 
                if (_staysOpen == value)
                    return;
                _staysOpen = value;
                NotifyOfPropertyChange(() => StaysOpen);
            }
        }

        /// <summary>
        /// Gets or sets if the current OutputMapping is disable or not.
        /// </summary>
        public bool IsDisabled
        {
            get { return _disabled; }
            set
            {
                if (_disabled == value)
                        return;

                // If the mapping was disabled we reset it, if not it could provoke the player to play in mono-channel by error
                if (value && IsMappingSelected)
                    SelectOutput();

                // Set only after the deselect above, because the IsMappingSelected setter ignores
                // changes while _disabled is true; setting it first would leave the mapping
                // selected.
                _disabled = value;

                NotifyOfPropertyChange(() => IsDisabled);
                NotifyOfPropertyChange(() => TextColor);
                NotifyOfPropertyChange(() => BackgroundColor);
                NotifyOfPropertyChange(() => BorderBrush);
                // IsMappingSelected is announced too, since disabling may have cleared it.
                NotifyOfPropertyChange(() => IsMappingSelected);
            }
        }

        /// <summary>
        /// Gets or sets if the current track is selected (taken in account) or not.
        /// </summary>
        public bool IsMappingSelected
        {
            get { return _selected; }
            set
            {
                // While disabled, any assignment is ignored and the selection stays as it was.
                if (_selected == value || _disabled)
                    return;

                _selected = value;
                NotifyOfPropertyChange(() => IsMappingSelected);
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
                    return "Cannot mix audio tracks from different channels for the same output.";

                return "Select audio tracks to mix on output " + OutputTrackIndex;
            }
        }

        public string Label
        {
            get
            {
                // "O" plus the output index, e.g. index 2 gives "O2".
                return "O" + _outputTrackIndex;
            }
        }

        /// <summary>
        /// Constructor of the OutputAudioMappingTrackViewModel class.
        /// </summary>
        /// <param name="outputTrackIndex">Output audio track of the tier clip.</param>
        /// <param name="audioTrackNumber">Number of corresponding input audio track in the video</param>
        public OutputAudioMappingTrackViewModel(int outputTrackIndex, int audioTrackNumber, TierViewModel parent)
        {
            _parent = parent;
            _outputTrackIndex = outputTrackIndex;
            // Both values equal the field defaults, so these setters return at once and raise
            // nothing.
            IsDisabled = false;
            IsMappingSelected = false;
            MiniAudioTracksCollection = new BindableCollection<MiniAudioTrackViewModel>();
            AudioTracksCollection = new BindableCollection<PlayerAudioTrackViewModel>();
            // Needs both collections created above, since it clears and fills them.
            InitCollections(audioTrackNumber);
        }

        /// <summary>
        /// Called when the user clicks on an output mapping.
        /// </summary>
        public void SelectOutput()
        {
            // Toggles the flag; a disabled mapping ignores this through the setter's guard.
            IsMappingSelected = !IsMappingSelected;

            // Only a newly selected output is reported to the parent, with its output index;
            // deselection is not reported.
            if (IsMappingSelected)
                _parent.CheckSelected(OutputTrackIndex);
        }

        public void SetAudioTrack(int trackIndex, bool value)
        {
            // Indexes past the end are ignored; otherwise the player track at the same position is
            // muted exactly when the mini track is not selected.
            if (trackIndex >= MiniAudioTracksCollection.Count)
                return;

            MiniAudioTracksCollection[trackIndex].IsSelected = value;
            AudioTracksCollection[trackIndex].IsAudioTrackMuted = !MiniAudioTracksCollection[trackIndex].IsSelected;
        }

        public void UpdateAudioTracks(int audioTrackNumber)
        {
            // Rebuilds only when the track count changes; a rebuild replaces every track instance,
            // so earlier per-track states are not carried over.
            if (audioTrackNumber != AudioTracksCollection.Count)
                InitCollections(audioTrackNumber);
        }

        private void InitCollections(int audioTrackNumber)
        {
            MiniAudioTracksCollection.Clear();
            AudioTracksCollection.Clear();

            // Tracks are numbered from 1, so index 0 becomes track 1.
            for (int i = 0; i < audioTrackNumber; i++)
            {
                var track = new MiniAudioTrackViewModel(i + 1, false);
                MiniAudioTracksCollection.Add(track);
            }

            for (int i = 0; i < audioTrackNumber; i++)
            {
                // Each player track is given the parent tier and this output's index.
                var track = new PlayerAudioTrackViewModel(i + 1, true, this._parent, 0, this._outputTrackIndex, multiviewer: true);
                AudioTracksCollection.Add(track);
            }
        }

        private SolidColorBrush GetBorderBrush()
        {
            // Disabled is checked first, so it wins over the selected state.
            if (_disabled)
                return new SolidColorBrush(Colors.DarkSlateGray);
            if (_selected)
                return new SolidColorBrush(Colors.LightGray);
            return new SolidColorBrush(Colors.Gray);
        }

        private SolidColorBrush GetTextColor()
        {
            // Text is black on the disabled and selected backgrounds and white on the default
            // gray.
            if (_disabled)
                return new SolidColorBrush(Colors.Black);
            if (_selected)
                return new SolidColorBrush(Colors.Black);
            return new SolidColorBrush(Colors.White);
        }

        private SolidColorBrush GetBackgroundColor()
        {
            // Matches the border brush in every state, so the border blends with the fill.
            if (_disabled)
                return new SolidColorBrush(Colors.DarkSlateGray);
            if (_selected)
                return new SolidColorBrush(Colors.LightGray);
            return new SolidColorBrush(Colors.Gray);
        }
    }
}
