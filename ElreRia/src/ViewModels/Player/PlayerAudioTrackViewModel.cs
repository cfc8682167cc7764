/*
 * Backs one clickable audio track button. It keeps the track's mute flag, its output number and a
 * disabled state, and turns each click into calls on one collaborator. Each constructor sets only
 * one of an audio controller, an SDI output view model or a tier view model, so the
 * null-conditional calls in ToggleAudioTrack and SetAudioOutputIndex reach only the one that was
 * given. In multiviewer mode a click assigns or removes the track on its output instead of muting
 * it. Mute changes go to the parent through NotifyParentEvent, and the brush properties are
 * rebuilt from the current state on every read.
 */
namespace ElreRia.ViewModels.Player
{
    #region Using Directives

    using System.Windows.Controls;
    using System.Windows.Media;
    using Caliburn.Micro;

    using ElreRia.Model.Interfaces;
    using ElreRia.Utils;

    #endregion

    public class PlayerAudioTrackViewModel : Screen
    {
        #region Fields
        private readonly SdiOutputViewModel _viewModel;

        private readonly TierViewModel _tierViewModel;

        private readonly IAudioController _audioController;

        private int _audioTrackIndex;

        private bool _isAudioTrackMuted;

        /// <summary>
        /// While set, ToggleAudioTrack does nothing and IsAudioTrackMuted reads true, whatever the
        /// stored flag holds.
        /// </summary>
        private bool _disabled;

        private readonly int _channelIndex;

        private bool _isVisible;

        /// <summary>
        /// Zero means no output is assigned: SetAudioOutputIndex makes no call and
        /// AudioTrackOutputString shows a dash.
        /// </summary>
        private int _audioTrackOutput;

        private bool _multiviewer;
        #endregion

        #region Events

        /// <summary>
        /// Raised through RaiseSettingsChangeEvent each time the stored mute flag really changes.
        /// The null check covers the case with no subscriber, such as the constructors' own
        /// assignments.
        /// </summary>
        public event NotifyParentDelegate NotifyParentEvent;

        #endregion

        #region Public Properties

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (value == _isVisible)
                {
                    return;
                }

                _isVisible = value;
                NotifyOfPropertyChange(() => IsVisible);

                NotifyOfPropertyChange(() => BorderBrush);
                NotifyOfPropertyChange(() => BackgroundColor);
            }
        }

        public int AudioTrackOutput
        {
            get
            {
                return _audioTrackOutput;
            }
            set
            {
                if (value == _audioTrackOutput)
                {
                    return;
                }

                _audioTrackOutput = value;
                NotifyOfPropertyChange(() => AudioTrackOutput);
                NotifyOfPropertyChange(() => AudioTrackOutputString);
            }
        }

        public int CornerRadius => _multiviewer ? 10 : 0;

        public string AudioTrackOutputString
        {
            get
            {
                // Formats the output number: 3 gives "O3" and 0 gives "-".
                return _audioTrackOutput == 0 ? "-" : "O" + _audioTrackOutput.ToString();
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Reverses the getter: "-" maps to 0, and "O3" loses its first character and
                // parses to 3. The field is written directly, so no change notification is raised.
                _audioTrackOutput = value == "-" ? 0 : int.Parse(value.Substring(1));
            }
        }

        public int AudioTrackIndex
        {
            get
            {
                return _audioTrackIndex;
            }

            private set
            {
                if (value == _audioTrackIndex)
                {
                    return;
                }

                _audioTrackIndex = value;
                NotifyOfPropertyChange(() => AudioTrackIndex);
                NotifyOfPropertyChange(() => AudioTrackText);
            }
        }

        /// <summary>
        /// Short button label: index 2 gives "A2". AudioTrackIndex's setter raises the change for
        /// it.
        /// </summary>
        public string AudioTrackText => "A" + AudioTrackIndex;

        public bool IsAudioTrackMuted
        {
            get
            {
                // A disabled track reports muted, which also makes GetBackgroundColor return
                // black.
                if (_disabled)
                {
                    return true;
                }

                return _isAudioTrackMuted;
            }

            set
            {
                // The setter compares against the stored field, not the getter, so setting the
                // flag on a disabled track still records the value.
                if (value == _isAudioTrackMuted)
                {
                    return;
                }

                _isAudioTrackMuted = value;
                NotifyOfPropertyChange(() => IsAudioTrackMuted);

                RaiseSettingsChangeEvent();

                NotifyOfPropertyChange(() => BackgroundColor);
            }
        }

        public SolidColorBrush BorderBrush => GetBorderBrush();

       

        public SolidColorBrush TextColor => GetTextColor();

        public SolidColorBrush BackgroundColor => GetBackgroundColor();

        public string AudioTrackTooltip => "Track " + AudioTrackIndex;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Controller variant: no output is assigned (0) and multiviewer mode is off, so clicks
        /// mute or unmute through the controller.
        /// </summary>
        public PlayerAudioTrackViewModel(int audioChannelIndex, int audioTrackIndex, bool isMuted, IAudioController audioController, bool visible = true)
        {
            AudioTrackIndex = audioTrackIndex;
            IsAudioTrackMuted = isMuted;
            _channelIndex = audioChannelIndex;
            IsVisible = visible;
            AudioTrackOutput = 0;
            _multiviewer = false;
            _audioController = audioController;
        }

        /// <summary>
        /// SDI output variant: clicks call the output view model, or, with multiviewer set, assign
        /// the track to an output.
        /// </summary>
        public PlayerAudioTrackViewModel(int audioTrackIndex, bool isMuted, SdiOutputViewModel viewModel, int channelIndex, int audioTrackOutput, bool multiviewer = false)
        {
            _disabled = false;
            _viewModel = viewModel;
            AudioTrackIndex = audioTrackIndex;
            IsAudioTrackMuted = isMuted;
            _channelIndex = channelIndex;
            IsVisible = true;
            AudioTrackOutput = audioTrackOutput;
            _multiviewer = multiviewer;
        }

        /// <summary>
        /// Tier variant: after any enabled click the mute flag is reset to false rather than
        /// flipped, and the tier's popups are closed.
        /// </summary>
        public PlayerAudioTrackViewModel(int audioTrackIndex, bool isMuted, TierViewModel viewModel, int channelIndex, int audioTrackOutput, bool multiviewer = false)
        {
            _disabled = false;
            _tierViewModel = viewModel;
            AudioTrackIndex = audioTrackIndex;
            IsAudioTrackMuted = isMuted;
            _channelIndex = channelIndex;
            IsVisible = true;
            AudioTrackOutput = audioTrackOutput;
            _multiviewer = multiviewer;
        }
        #endregion

        #region Protected / Private Methods

        protected virtual void RaiseSettingsChangeEvent()
        {
            NotifyParentEvent?.Invoke();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only the brush properties are refreshed here. The change in what IsAudioTrackMuted
        /// reports comes from the _disabled check in its getter.
        /// </summary>
        public void DisableAudio()
        {
            _disabled = true;
            NotifyOfPropertyChange(() => BackgroundColor);
            NotifyOfPropertyChange(() => TextColor);
        }

        public void EnableAudio()
        {
            _disabled = false;
            NotifyOfPropertyChange(() => BackgroundColor);
            NotifyOfPropertyChange(() => TextColor);
        }

        /// <summary>
        /// Acts on the flag as it stood before the click, then updates it. Example without a tier
        /// view model: an unmuted track calls Mute on its collaborator, then the flag flips to
        /// muted and the background turns black.
        /// </summary>
        public void ToggleAudioTrack()
        {
            if (_disabled)
            {
                return;
            }

            if (_multiviewer)
            {
                SetAudioOutputIndex();
            }
            else
            {
                // The mute flag still holds the state from before this click. Unmuted means the
                // track is being muted, so it calls Mute here and Unmute in the other branch.
                // The flag is flipped afterwards.
                if (!IsAudioTrackMuted)
                {
                    _viewModel?.MuteAudioTrackAsync(_channelIndex, AudioTrackIndex);
                    _audioController?.MuteAudioTrackAsync(_channelIndex, AudioTrackIndex);
                    _tierViewModel?.UpdateAudioMapping(AudioTrackOutput, AudioTrackIndex);
                }
                else
                {
                    _viewModel?.UnmuteAudioTrackAsync(_channelIndex, AudioTrackIndex);
                    _audioController?.UnmuteAudioTrackAsync(_channelIndex, AudioTrackIndex);
                    _tierViewModel?.UpdateAudioMapping(AudioTrackOutput, AudioTrackIndex);
                }
            }
           
            // With a tier view model the flag is forced to false, so the button always ends
            // unmuted. Otherwise the flag is toggled.
            if (_tierViewModel==null)
            {
                IsAudioTrackMuted = !IsAudioTrackMuted;
            }
            else
            {
                IsAudioTrackMuted = false;
            }
            _tierViewModel?.ClosePopups();
        }

        public void UpdateAvailableOutputs()
        {
            _viewModel?.UpdateAvailableOutputs();
        }

        /// <summary>
        /// Uses the mute flag as the "not yet assigned" state. A muted track with output 2 calls
        /// SetAudioTrackForOutput for output 2, and an unmuted one calls RemoveAudioTrackForOutput.
        /// Output 0 makes no call. When reached from ToggleAudioTrack, the flag is updated after
        /// this runs.
        /// </summary>
        public void SetAudioOutputIndex()
        {
            if (AudioTrackOutput != 0)
            {
                if (IsAudioTrackMuted)
                {
                    _viewModel?.SetAudioTrackForOutput(_channelIndex, AudioTrackOutput, AudioTrackIndex);
                    _tierViewModel?.UpdateAudioMapping(AudioTrackOutput, AudioTrackIndex);
                }
                else
                {
                    _viewModel?.RemoveAudioTrackForOutput(_channelIndex, AudioTrackOutput, AudioTrackIndex);
                    _tierViewModel?.UpdateAudioMapping(AudioTrackOutput, AudioTrackIndex);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each brush getter builds a new SolidColorBrush on every read.
        /// </summary>
        private SolidColorBrush GetBorderBrush()
        {
            return new SolidColorBrush(Colors.CornflowerBlue);
        }

        private SolidColorBrush GetTextColor()
        {
            return new SolidColorBrush(Colors.White);
        }

        private SolidColorBrush GetBackgroundColor()
        {
            // Black for muted or disabled tracks, CornflowerBlue otherwise.
            return IsAudioTrackMuted ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.CornflowerBlue);
        }


        #endregion
    }
}
