/*
 * Drives a remote playback monitor for one recorder channel. It holds an IMResPlayer client for
 * transport commands and exposes the player's state as bindable properties for a Caliburn.Micro
 * view. StartRemotePlayer starts live playback and a background loop. On each pass, sleeping 50 ms
 * between passes, the loop refreshes the timecode-range grid, polls player info and re-checks
 * whether the channel is eating tail. StopRemotePlayer ends that loop. Each poll copies speed,
 * live state, video source, range ends, slider position and audio tracks into properties, while
 * user commands run on the thread pool and mostly report failures through
 * MResPlayerFailedToConnect. ConnectToMresPlayerSoapClient must run before StartRemotePlayer or
 * any transport command, since they use the client it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Caliburn.Micro;
using mResPlayerClient.LoopRecorderPlayerSOAP;
using NewTek.NDI;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using ElreRia.Views.Player;
using NDIUtils = ElreRia.Utils.NDIUtils;
using Timecode = mResPlayerClient.LoopRecorderPlayerSOAP.Timecode;

namespace ElreRia.ViewModels.Player {
    /// <summary>
    /// Passes itself to each PlayerAudioTrackViewModel it creates; the track mute methods below
    /// forward to the player client by track index.
    /// </summary>
    public sealed class VideoPlayerViewModel : Screen, IDisposable, IAudioController
    {
        /// <summary>
        /// Supplies the channel's server address, channel number, recorder state and current frame,
        /// and receives the Mark In and Mark Out timecodes.
        /// </summary>
        private readonly ChannelViewModel _channelViewModel;
        private bool _areAudioChannelsVisible;
        private FrameInfo _currentFramePlaying;
        private bool _disposed;
        private FrameInfo _firstFrame;
        private bool _isAllAudioMuted;
        private bool _isChannelEatingTail;
        private bool _isCurrentFrameTimecodeEditing;
        private bool _isCurrentFrameTimecodeEditorVisible;
        private bool _isPlayerLive;
        private FrameInfo _lastFrame;
        private IMResPlayer _mResPlayerClient;
        private string _mResPlayerErrorMessage;
        private bool _mResPlayerHasErrors;
        /// <summary>
        /// Last speed reported by the player: 0 is paused, 1 is normal, and other values are shown
        /// as multipliers and seed the fast-forward and rewind steps.
        /// </summary>
        private int _playingSpeed;
        private int _sliderFramePosition;
        private int _systemAudioVolume;
        private Thread _updateThread;
        /// <summary>
        /// Written by the UI thread in Start and StopRemotePlayer and read by the update thread's
        /// loop condition; volatile so the loop sees the change to false and exits.
        /// </summary>
        private volatile bool _updateVideoStatusRunning;
        private MresTimecode _userInputCurrentTimecode;
        private Source _videoMonitorConnectedSource;
        /// <summary>
        /// Upper bound for the speed GetSpeed requests, however fast the player already runs.
        /// </summary>
        private const uint MaxPlayingSpeed = 8;
        /// <summary>
        /// Set in OnViewLoaded; Dispose uses it to dispose the view's receiver.
        /// </summary>
        private VideoPlayerView _view;

        /// <summary>
        /// The audio track collection starts empty and is filled by the first poll that reports a
        /// nonzero channel count; the ranges grid receives this instance.
        /// </summary>
        public VideoPlayerViewModel(ChannelViewModel channelViewModel)
        {
            _channelViewModel = channelViewModel;
            AudioChannelsCollection = new BindableCollection<PlayerAudioTrackViewModel>();
            PlayerTimecodeRangesGridViewModel = new PlayerTimecodeRangesGridViewModel(this);
        }

        /// <summary>
        /// Written only by UpdateIsEatingTail on the update thread; it feeds the first-frame color
        /// and tooltip and the seek offset in SeekToStartOfTimecodeRangeAsync.
        /// </summary>
        public bool IsChannelEatingTail
        {
            get{return _isChannelEatingTail;}
            set{
                if (value == _isChannelEatingTail) return;
                _isChannelEatingTail = value;
                NotifyOfPropertyChange(() => IsChannelEatingTail);
            }
        }

        public bool AreAudioChannelsVisible
        {
            get{return _areAudioChannelsVisible;}
            set{
                if (value == _areAudioChannelsVisible) return;
                _areAudioChannelsVisible = value;
                NotifyOfPropertyChange(() => AreAudioChannelsVisible);
            }
        }

        public BindableCollection<PlayerAudioTrackViewModel> AudioChannelsCollection { get;
            private set; }
        public PlayerTimecodeRangesGridViewModel PlayerTimecodeRangesGridViewModel { get; set; }

        public bool IsReceivingFramesInNormalSpeed
        {
            get { return PlayingSpeed == 1; }
        }

        /// <summary>
        /// Set by every good poll; also raises the two derived properties that read it.
        /// </summary>
        public int PlayingSpeed
        {
            get{return _playingSpeed;}
            set{
                if (value == _playingSpeed) return;
                _playingSpeed = value;
                NotifyOfPropertyChange(() => PlayingSpeed);
                NotifyOfPropertyChange(() => IsReceivingFramesInNormalSpeed);
                NotifyOfPropertyChange(() => PlayingSpeedText);
            }
        }

        /// <summary>
        /// Examples: 0 shows Paused, 1 shows nothing, 4 shows 4x and a negative speed such as -2
        /// shows -2x.
        /// </summary>
        public string PlayingSpeedText
        {
            get
            {
                switch (PlayingSpeed)
                {
                    case 0:
                        return "Paused";
                    case 1:
                        return "";
                    default:
                        return string.Format("{0}x",PlayingSpeed);
                }
            }
        }

        public string FirstFrameTimecodeTooltip
        {
            get
            {
                return IsPlayingOldestTimecodeRangeAndIsEatingTail()
                           ? "Oldest timecode available in channel. Channel is eating tail.\n\nClick to go to timecode."
                           : "First timecode in current Timecode Range.\n\nClick to go to timecode.";
            }
        }

        private double _videoPlayerHeight = 225;
        public double VideoPlayerHeight
        {
            get { return _videoPlayerHeight; }
            set
            {
                if (value == _videoPlayerHeight) return;
                _videoPlayerHeight = value;
                NotifyOfPropertyChange(() => VideoPlayerHeight);
            }
        }

        /// <summary>
        /// Slider resolution: positions 0 to 100000 map linearly onto the frames between FirstFrame
        /// and LastFrame.
        /// </summary>
        public int MaxSliderValue
        {
            get { return 100000; }
        }

        public int SliderFramePosition
        {
            get { return _sliderFramePosition; }
            set
            {
                if (value == _sliderFramePosition) return;
                _sliderFramePosition = value;
                NotifyOfPropertyChange(() => SliderFramePosition);

                // The poll sets this property with IsSliderUpdatingPositionFromSoap raised, so
                // only user moves reach the pause and seek below; without the guard every poll
                // would pause the player and seek to where it already is.
                if (IsSliderUpdatingPositionFromSoap) return;

                // This Pause is synchronous, so the pause request completes before the seek is
                // sent.
                Pause();
                SeekBySliderDrag();
            }
        }

        /// <summary>
        /// Reported by each poll; besides the live label's cursor and tooltip it pins the slider to
        /// its maximum and decides whether CurrentFramePlaying follows the channel view model.
        /// </summary>
        public bool IsPlayerLive
        {
            get { return _isPlayerLive; }
            set
            {
                if (value == _isPlayerLive) return;
                _isPlayerLive = value;
                NotifyOfPropertyChange(() => IsPlayerLive);
                NotifyOfPropertyChange(() => LiveTextCursor);
                NotifyOfPropertyChange(() => LiveTextTooltip);
            }
        }

        public Cursor LiveTextCursor
        {
            get { return IsPlayerLive ? Cursors.Arrow : Cursors.Hand; }
        }

        public Cursor CurrentTimecodePlayingCursor
        {
            get { return mResPlayerHasErrors ? Cursors.Arrow : Cursors.Hand; }
        }

        public string LiveTextTooltip
        {
            get { return IsPlayerLive ? "Monitor is live" : "Click to go to live mode"; }
        }

        public bool IsAllAudioMuted
        {
            get { return _isAllAudioMuted; }
            set
            {
                if (value == _isAllAudioMuted) return;
                _isAllAudioMuted = value;
                NotifyOfPropertyChange(() => IsAllAudioMuted);
            }
        }

        public bool IsPlaybackAudioDeviceAvailable
        {
            get { return AudioUtils.HasDefaultPlaybackAudioDevice(); }
        }

        public int SystemAudioVolume
        {
            get { return _systemAudioVolume; }
            set
            {
                if (value == _systemAudioVolume) return;
                _systemAudioVolume = value;

                NotifyOfPropertyChange(() => SystemAudioVolume);
                NotifyOfPropertyChange(() => SystemAudioVolumeTooltip);

                // The poll writes the value it read from the system back through this setter;
                // comparing first means only a user change actually sets the system volume.
                if (AudioUtils.GetSystemVolumeInPercentage() != SystemAudioVolume)
                    AudioUtils.SetSystemVolumeInPercentage(SystemAudioVolume);
            }
        }

        public string SystemAudioVolumeTooltip
        {
            get { return "System Audio Volume: " + SystemAudioVolume.ToString() + "%"; }
        }

        /// <summary>
        /// Resolved from the player's host and stream name on good polls; null after
        /// StopRemotePlayer or while in error.
        /// </summary>
        public Source VideoMonitorConnectedSource
        {
            get { return _videoMonitorConnectedSource; }
            set
            {
                if (value == _videoMonitorConnectedSource) return;
                _videoMonitorConnectedSource = value;
                NotifyOfPropertyChange(() => VideoMonitorConnectedSource);
            }
        }

        public bool mResPlayerHasErrors
        {
            get { return _mResPlayerHasErrors; }
            set
            {
                if (value == _mResPlayerHasErrors) return;
                _mResPlayerHasErrors = value;
                NotifyOfPropertyChange(() => mResPlayerHasErrors);
                NotifyOfPropertyChange(() => CurrentTimecodePlayingCursor);

                // Entering the error state clears the source and both range ends, so the monitor
                // disconnects and the range timecodes show dashes until later good polls refill
                // them.
                if (mResPlayerHasErrors)
                {
                    VideoMonitorConnectedSource = null;
                    FirstFrame = null;
                    LastFrame = null;
                }
            }
        }

        public string mResPlayerErrorMessage
        {
            get { return _mResPlayerErrorMessage; }
            set
            {
                if (value == _mResPlayerErrorMessage) return;
                _mResPlayerErrorMessage = value;
                NotifyOfPropertyChange(() => mResPlayerErrorMessage);
            }
        }

        private double _videoPlayerWidth = 400;
        public double VideoPlayerWidth
        {
            get { return _videoPlayerWidth; }
            set
            {
                if (value == _videoPlayerWidth) return;
                _videoPlayerWidth = value;
                NotifyOfPropertyChange(() => VideoPlayerWidth);
            }
        }

        /// <summary>
        /// Start of the timecode range holding the playing frame; it is the slider's zero point and
        /// seeds the timecode editor's default value.
        /// </summary>
        public FrameInfo FirstFrame
        {
            get { return _firstFrame; }
            set
            {
                if (Equals(value, _firstFrame)) return;
                _firstFrame = value;
                NotifyOfPropertyChange(() => FirstFrame);
                NotifyOfPropertyChange(() => FirstFrameTimecodeString);
                NotifyOfPropertyChange(() => FirstFrameTimecodeColor);
                NotifyOfPropertyChange(() => FirstFrameTimecodeTooltip);
            }
        }

        public string FirstFrameTimecodeString
        {
            get { return !CanDisplayTimecode(FirstFrame) ? "--:--:--:--" : FirstFrame.timecode.ToFriendlyString(); }
        }

        /// <summary>
        /// Orange marks the oldest range while the channel is eating tail; the FirstFrame setter
        /// and each poll re-raise this property.
        /// </summary>
        public SolidColorBrush FirstFrameTimecodeColor
        {
            get
            {
                return IsPlayingOldestTimecodeRangeAndIsEatingTail()
                           ? new SolidColorBrush(Colors.Orange)
                           : new SolidColorBrush(ColorUtils.ConvertHexStringToColor("#FFEBFC12"));
            }
        }

        public FrameInfo LastFrame
        {
            get { return _lastFrame; }
            set
            {
                if (Equals(value, _lastFrame)) return;
                _lastFrame = value;
                NotifyOfPropertyChange(() => LastFrame);
                NotifyOfPropertyChange(() => LastFrameTimecodeString);
                NotifyOfPropertyChange(() => LastFrameTimecodeColor);
                NotifyOfPropertyChange(() => LastFrameTimecodeTooltip);
            }
        }

        public string LastFrameTimecodeString
        {
            get { return !CanDisplayTimecode(LastFrame) ? "--:--:--:--" : LastFrame.timecode.ToFriendlyString(); }
        }

        public string LastFrameTimecodeTooltip
        {
            get
            {
                return IsPlayingMostRecentTimecodeRange()
                           ? "Most recent timecode available in channel.\n\nClick to go to timecode."
                           : "Last timecode in current Timecode Range.\n\nClick to go to timecode.";
            }
        }

        public SolidColorBrush LastFrameTimecodeColor
        {
            get
            {
                // Orange when the playing range is number 1, the one the tooltip above calls the
                // most recent.
                return IsPlayingMostRecentTimecodeRange()
                           ? new SolidColorBrush(Colors.Orange)
                           : new SolidColorBrush(ColorUtils.ConvertHexStringToColor("#FFEBFC12"));
            }
        }

        /// <summary>
        /// Fed from two sources: from the channel view model while live at normal speed, otherwise
        /// from the frame the player reports in each poll.
        /// </summary>
        public FrameInfo CurrentFramePlaying
        {
            get { return _currentFramePlaying; }
            set
            {
                if (Equals(value, _currentFramePlaying)) return;
                _currentFramePlaying = value;
                NotifyOfPropertyChange(() => CurrentFramePlaying);
                NotifyOfPropertyChange(() => CurrentFramePlayingTimecodeString);
            }
        }

        /// <summary>
        /// Passed to the helper that builds a range in GetTimecodeRangeForFrame.
        /// </summary>
        public LoopRecorderSOAP.FrameInfo ChannelViewCurrentFrame
        {
            get { return _channelViewModel.CurrentFrameInfo; }
        }

        public string CurrentFramePlayingTimecodeString
        {
            get
            {
                return !CanDisplayTimecode(CurrentFramePlaying) ? "--:--:--:--" : CurrentFramePlaying.timecode.ToFriendlyString();
            }
        }

        public string ChannelServerAddress
        {
            get { return _channelViewModel.Channel.Server.ServerAddress; }
        }

        public string ChannelChannelNumber
        {
            get { return _channelViewModel.Channel.ChannelNumber; }
        }

        public MresTimecode UserInputCurrentTimecode
        {
            get { return _userInputCurrentTimecode; }
            set
            {
                if (Equals(value, _userInputCurrentTimecode)) return;

                _userInputCurrentTimecode = value;
                NotifyOfPropertyChange(() => UserInputCurrentTimecode);

                // A default value is what the editor's visibility setter writes, so it must not
                // seek; SeekByTimecodeAsync reads this value before its first await, before the
                // reset below replaces it.
                if (UserInputCurrentTimecode != null && !UserInputCurrentTimecode.IsDefault)
                {
                    SeekByTimecodeAsync();
                    // Hiding the editor also resets the input through this setter.
                    IsCurrentFrameTimecodeEditorVisible = false;
                }
            }
        }

        public bool IsCurrentFrameTimecodeEditorVisible
        {
            get { return _isCurrentFrameTimecodeEditorVisible; }
            set
            {
                if (value == _isCurrentFrameTimecodeEditorVisible) return;
                _isCurrentFrameTimecodeEditorVisible = value;
                NotifyOfPropertyChange(() => IsCurrentFrameTimecodeEditorVisible);

                // Every visibility change resets the input to a default built from FirstFrame. The
                // UserInputCurrentTimecode setter seeks only for non-null, non-default input.
                UserInputCurrentTimecode = TimecodeHelper.CreateDefaultTimecode(FirstFrame);
            }
        }

        public bool IsCurrentFrameTimecodeEditing
        {
            get { return _isCurrentFrameTimecodeEditing; }
            set
            {
                if (value == _isCurrentFrameTimecodeEditing) return;
                _isCurrentFrameTimecodeEditing = value;
                NotifyOfPropertyChange(() => IsCurrentFrameTimecodeEditing);

                // Ending an edit closes the editor, which resets the input through the visibility
                // setter.
                if (!IsCurrentFrameTimecodeEditing)
                    IsCurrentFrameTimecodeEditorVisible = false;
            }
        }

        /// <summary>
        /// While true, polls leave the slider alone so it does not jump under the user's drag.
        /// </summary>
        public bool IsFramePositionSliderBeingDragged { get; private set; }

        /// <summary>
        /// Last range applied to FirstFrame and LastFrame; each poll compares its fresh lookup with
        /// it to skip redundant resets.
        /// </summary>
        public TimecodeRange TimecodeRangeForPlayingFrame { get; set; }

        /// <summary>
        /// Raised only around the poll's own slider update so that the SliderFramePosition setter
        /// neither pauses nor seeks.
        /// </summary>
        public bool IsSliderUpdatingPositionFromSoap { get; set; }

        protected override void OnViewLoaded(object view)
        {
            // The cast throws InvalidCastException if the view is not a VideoPlayerView.
            _view = (VideoPlayerView) view;
            base.OnViewLoaded(view);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void ConnectToMresPlayerSoapClient()
        {
            // int.Parse throws a FormatException when the channel number is not an integer.
            _mResPlayerClient = new MResPlayer(_channelViewModel.Channel.Server.ServerAddress,
                int.Parse(_channelViewModel.Channel.ChannelNumber));
        }

        public void StopRemotePlayer()
        {
            // Does nothing unless the loop is running. Clearing the flag lets the loop finish its
            // current pass; Join waits up to one second before the thread is aborted.
            if (!_updateVideoStatusRunning) return;

            Logger.Info("Will stop remote player - " + _channelViewModel.Channel.Name);
            _updateVideoStatusRunning = false;
            if (_updateThread != null && _updateThread.IsAlive)
                if (!_updateThread.Join(1000))
                {
                    Logger.Info("Aborting remote player thread " + _channelViewModel.Channel.Name);
                    _updateThread.Abort();
                }
            _updateThread = null;
            // Muting here is synchronous, unlike the fire-and-forget mute in StartRemotePlayer.
            MuteAllChannels();
            VideoMonitorConnectedSource = null;
        }

        public void StartRemotePlayer()
        {
            if (_updateVideoStatusRunning)
                return;

            Logger.Info("Start remote player - " + _channelViewModel.Channel.Name);
            // Both calls are fire-and-forget, so the loop may start before the player has switched
            // to live or muted.
            PlayLiveAsync();
            MuteAllChannelsAsync();

            _updateVideoStatusRunning = true;
            // A background thread, so it does not keep the process alive on exit.
            _updateThread = new Thread(UpdatePlayerStatusThread)
            {
                Name = "Update Remote Player Thread - " +
                       _channelViewModel.Channel.Name,
                IsBackground = true
            };
            _updateThread.Start();
        }

        public void ToggleAudio()
        {
            // Chooses by the last polled IsAllAudioMuted; the flag changes only when a later poll
            // reports the new state.
            if (IsAllAudioMuted)
                UnmuteAllChannelsAsync();
            else
                MuteAllChannelsAsync();
        }

        public void ToggleAudioChannelsVisibility()
        {
            AreAudioChannelsVisible = !AreAudioChannelsVisible;
        }

        public async void MuteAudioTrackAsync(int channelIndex, int trackIndex)
        {
            // Only trackIndex reaches the player, cast to uint.
            await Task.Run(() => _mResPlayerClient.MuteChannel((uint) trackIndex));
        }

        public async void UnmuteAudioTrackAsync(int channelIndex, int trackIndex)
        {
            await Task.Run(() => _mResPlayerClient.UnmuteChannel((uint) trackIndex));
        }

        public void SetAudioTrackForOutput(int channelIndex, int outputIndex, int trackIndex)
        {
            MessageBox.Show("SetOutputForAudioTrack is not implemented for VideoPlayerViewModel.");
        }

        public void RemoveAudioTrackForOutput(int channelIndex, int outputIndex, int trackIndex)
        {
            MessageBox.Show("RemoveAudioTrackForOutput is not implemented for VideoPlayerViewModel.");
        }

        public void SetAudioMapping(int audioChannelIndex, List<List<int>> audioMapping, bool clearChannelsFirst)
        {
            MessageBox.Show("SetAudioMapping is not implemented for VideoPlayerViewModel.");
        }

        public void UpdateAvailableOutputs()
        {
            MessageBox.Show("UpdateAvailableOutputs is not implemented for VideoPlayerViewModel.");
        }

        /// <summary>
        /// Maps the slider linearly into the range with integer math, multiplying before dividing
        /// to keep precision. Example: FirstFrame 1000, LastFrame 11000 and slider 25000 give
        /// 10000*25000/100000+1000 = 3500. With no range yet it only clears the drag flag and sends
        /// nothing.
        /// </summary>
        public void SeekBySliderDrag()
        {
            if (LastFrame == null || FirstFrame == null)
            {
                IsFramePositionSliderBeingDragged = false;
                return;
            }
            var frameDiff = LastFrame.position - FirstFrame.position;
            var desiredFrame = frameDiff*(ulong) SliderFramePosition/(ulong) MaxSliderValue + FirstFrame.position;

            _mResPlayerClient.Seek(desiredFrame);
        }

        public async void PlayLiveAsync()
        {
            mResPlayerSimpleResponse response = await Task.Run(() => _mResPlayerClient.PlayLive());
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                // Any failed response goes through the shared error path, which sets the message
                // and the error flag.
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public async void GoToFirstFrameAsync()
        {
            // FirstFrame is copied first because the update thread can replace it during the
            // await. PauseAsync is not awaited, so the pause and the seek are sent from separate
            // thread-pool tasks.
            var firstFrame = FirstFrame;
            if (firstFrame == null) return;
            PauseAsync();
            var response = await Task.Run(() => _mResPlayerClient.SeekByTimecode(firstFrame.timecode, 0, 0));
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public async void GoToLastFrameAsync()
        {
            var lastFrame = LastFrame;
            if (lastFrame == null) return;
            PauseAsync();
            var response = await Task.Run(() => _mResPlayerClient.SeekByTimecode(lastFrame.timecode, 0, 0));
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public void TogglePlayPause()
        {
            // Normal speed pauses; every other speed, including paused, fast-forward and rewind,
            // plays.
            if (IsReceivingFramesInNormalSpeed)
                PauseAsync();
            else
                PlayAsync();
        }

        public async void RewindAsync()
        {
            // The rewind speed steps up from the current rewind speed; see GetRewindSpeed.
            var response = await Task.Run(() => _mResPlayerClient.Rewind(GetRewindSpeed()));
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public async void FrameBackAsync()
        {
            var response = await Task.Run(() => _mResPlayerClient.FrameBack());
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public async void FrameForwardAsync()
        {
            var response = await Task.Run(() => _mResPlayerClient.FrameForward());
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public async void FastForwardAsync()
        {
            // Does nothing while the player is live.
            if (IsPlayerLive) return;

            var response = await Task.Run(() => _mResPlayerClient.Forward(GetFastForwardSpeed()));
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        public void MarkIn()
        {
            // Marks In only when the current frame has a valid timecode, the player has no errors
            // and the channel is not recording; MarkOut below skips the recording check.
            if (!CanUseCurrentTimecodeForSubclip() || _channelViewModel.IsRecording) return;

            _channelViewModel.ApplyMresTimecodeToInTimecode(TimecodeHelper.CreateTimecodeFromFrameInfo(CurrentFramePlaying));
        }

        public void MarkOut()
        {
            if (!CanUseCurrentTimecodeForSubclip()) return;

            _channelViewModel.ApplyMresTimecodeToOutTimecode(TimecodeHelper.CreateTimecodeFromFrameInfo(CurrentFramePlaying));
        }

        public async void SeekForwardBy10SecondsAsync()
        {
            if (CurrentFramePlaying == null || mResPlayerHasErrors) return;

            PauseAsync();
            // Steps ten times the playing frame rate in frames, for example 300 frames at 30 fps,
            // after a pause request that is not awaited.
            await Task.Run(() => _mResPlayerClient.SeekForward(10*CurrentFramePlaying.timecode.frameRate));
        }

        public async void SeekBackwardBy10SecondsAsync()
        {
            if (CurrentFramePlaying == null || mResPlayerHasErrors) return;

            PauseAsync();
            await Task.Run(() => _mResPlayerClient.SeekBackward(10*CurrentFramePlaying.timecode.frameRate));
        }

        public void FramePositionSliderDragStarted()
        {
            // Pausing keeps the position from moving under the slider, and the flag keeps polls
            // from overwriting it during the drag.
            PauseAsync();
            IsFramePositionSliderBeingDragged = true;
        }

        public void FramePositionSliderDragCompleted()
        {
            IsFramePositionSliderBeingDragged = false;
        }

        public void UpdateLastFrameFromChannelViewModel(LoopRecorderSOAP.FrameInfo currentFrameInfo)
        {
            // Acts only while live at normal speed, the same condition under which the poll skips
            // the player's frame, so only one source writes CurrentFramePlaying at a time. The
            // copy is marked valid so it can be displayed and used for Mark In and Mark Out.
            if (CanUpdateCurrentTimecodeFromChannelViewModel())
            {
                CurrentFramePlaying = new FrameInfo
                {
                    position = currentFrameInfo.position,
                    timecode = new Timecode
                    {
                        dropFrame = currentFrameInfo.timecode.dropFrame,
                        frameCount = currentFrameInfo.timecode.frameCount,
                        frameRate = currentFrameInfo.timecode.frameRate,
                        valid = true,
                        text = currentFrameInfo.timecode.text
                    },
                    timestamp = currentFrameInfo.timestamp
                };

            }
        }

        public async void SeekToStartOfTimecodeRangeAsync(TimecodeRange timecodeRange)
        {
            // A range whose number equals the total is the oldest. While eating tail, the seek
            // lands five times the in-timecode's frame rate past the start, for example 125 frames
            // at 25 fps, instead of on InFramePosition itself.
            if (PlayerTimecodeRangesGridViewModel.TimecodeHistoryTotalRanges == timecodeRange.Number && IsChannelEatingTail)
                await Task.Run(() => _mResPlayerClient.Seek(timecodeRange.InFramePosition + (ulong)(timecodeRange.InTimecode.FrameRate * 5)));
            else
                await Task.Run(() => _mResPlayerClient.Seek(timecodeRange.InFramePosition));
        }

        //--------------------- end of public functions ---------------------- 
        private void MResPlayerFailedToConnect(string errorMessage)
        {
            // Falls back to a generic message when the player gave none or only whitespace. The
            // flag set next clears the source and range ends, and ClearMresPlayerErrors after a
            // good poll resets it.
            if (!string.IsNullOrWhiteSpace(errorMessage))
                mResPlayerErrorMessage = errorMessage + "\n\nAttempting to reconnect with Player...";
            else
                mResPlayerErrorMessage = "An issue prevented mRes Controller to show Player Monitor.\n\nAttempting to reconnect with Player...";
            mResPlayerHasErrors = true;
        }

        private bool IsPlayingMostRecentTimecodeRange()
        {
            // Null-checked because the grid property has a public setter.
            return PlayerTimecodeRangesGridViewModel != null && PlayerTimecodeRangesGridViewModel.GetPlayingTimecodeRangeNumber() == 1;
        }

        private bool IsPlayingOldestTimecodeRangeAndIsEatingTail()
        {
            return PlayerTimecodeRangesGridViewModel != null && PlayerTimecodeRangesGridViewModel.GetPlayingTimecodeRangeNumber() == PlayerTimecodeRangesGridViewModel.TimecodeHistoryTotalRanges && IsChannelEatingTail;
        }

        private void UpdatePlayerStatusThread()
        {
            while (_updateVideoStatusRunning)
            {
                // The grid is refreshed first because the color and tooltip notifications in
                // UpdatePlayerInfo read its playing range number.
                PlayerTimecodeRangesGridViewModel.UpdateTimecodeRanges();
                UpdatePlayerInfo();
                UpdateIsEatingTail();
                Thread.Sleep(50);
            }
        }

        private bool IsChannelRunningAndValid()
        {
            return _channelViewModel.RecorderState != LoopRecorderSOAP.nsCoreState.CoreStateNotInitialized &&
                   _channelViewModel.RecorderState != LoopRecorderSOAP.nsCoreState.CoreStateUpdateRequested &&
                   _channelViewModel.RecorderState != LoopRecorderSOAP.nsCoreState.CoreStateStarting &&
                   (uint) _channelViewModel.RecorderState != 0;
        }

        private void UpdateIsEatingTail()
        {
            // Opens a fresh SOAP client on every pass and releases it in finally.
            LoopRecorderSOAP.LoopRecorderSOAPPortTypeClient soapClient = null;
            try
            {
                soapClient = new LoopRecorderSOAP.LoopRecorderSOAPPortTypeClient("LoopRecorderSOAP", ChannelHelper.GetSoapAddress(ChannelServerAddress, ChannelChannelNumber));
                var response =
                    soapClient.GetEstimatedRecordedAndTotalFrames(new LoopRecorderSOAP.GetEstimatedRecordedAndTotalFrames());
                if (response.@base.code != 0)
                {
                    IsChannelEatingTail = false;
                    return;
                }
                ulong estimatedtotalframes = response.estimatedTotalFrames;
                ulong estimatedrecordedframes = response.estimatedRecordedFrames;
                // Example: 1000 estimated total and 990 recorded leave 10, below 25, so the flag
                // becomes true. The second test covers recorded above total, where the unsigned
                // subtraction wraps to a huge value and fails the first test. The success path
                // only ever sets true; false comes from a nonzero code or an exception.
                if (25 > estimatedtotalframes - estimatedrecordedframes || estimatedrecordedframes > estimatedtotalframes)
                {
                    IsChannelEatingTail = true;
                }
            }
            catch (Exception)
            {
                IsChannelEatingTail = false;
            }
            finally
            {
                if (soapClient != null) DisposeSoapClient(soapClient);
            }
        }

        /// <summary>
        /// A client faulted by a failed call throws on Dispose, so it is aborted instead.
        /// </summary>
        internal static void DisposeSoapClient(LoopRecorderSOAP.LoopRecorderSOAPPortTypeClient soapClient)
        {
            try
            {
                ((IDisposable) soapClient).Dispose();
            }
            catch (Exception)
            {
                soapClient.Abort();
            }
        }

        private async void UnmuteAllChannelsAsync()
        {
            await Task.Run(() => _mResPlayerClient.UnmuteAllChannels());
        }

        private async void MuteAllChannelsAsync()
        {
            await Task.Run(() => _mResPlayerClient.MuteAllChannels());
        }

        /// <summary>
        /// Synchronous and null-checked, unlike the async mute helpers above; StopRemotePlayer uses
        /// it.
        /// </summary>
        private void MuteAllChannels()
        {
            if (_mResPlayerClient != null)
                _mResPlayerClient.MuteAllChannels();
        }

        private bool CanUpdateCurrentTimecodeFromChannelViewModel()
        {
            // While this is true, CurrentFramePlaying follows the channel view model and the poll
            // does not overwrite it.
            return IsPlayerLive && PlayingSpeed == 1;
        }

        private bool CanUseCurrentTimecodeForSubclip()
        {
            return !mResPlayerHasErrors && CurrentFramePlaying != null && CurrentFramePlaying.timecode != null &&
                   CurrentFramePlaying.timecode.valid;
        }

        private uint GetFastForwardSpeed()
        {
            // From paused or rewind it starts at 2; from normal play, GetSpeed also gives 2; then
            // 2 becomes 4, 4 becomes 8, and 8 stays 8.
            if (PlayingSpeed > 0)
                return GetSpeed();
            else
                return 2;
        }

        private uint GetRewindSpeed()
        {
            // Mirrors GetFastForwardSpeed: -1 gives 2, -3 gives 6 and -5 gives 8 after capping;
            // paused or any forward speed starts at 2.
            if (PlayingSpeed < 0)
                return GetSpeed();
            else
                return 2;
        }

        private uint GetSpeed()
        {
            // Doubles the magnitude of the current speed and caps it at MaxPlayingSpeed.
            return (uint) Math.Min(MaxPlayingSpeed, Math.Abs(PlayingSpeed*2));
        }

        private async void PlayAsync()
        {
            mResPlayerSimpleResponse response = await Task.Run(() => _mResPlayerClient.Play());
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        private async void PauseAsync()
        {
            mResPlayerSimpleResponse response = await Task.Run(() => _mResPlayerClient.Pause());
            if (!SOAPUtils.IsMresPLayerClientResponseGood(response))
            {
                MResPlayerFailedToConnect(response.ErrorMessage);
            }
        }

        private void Pause()
        {
            _mResPlayerClient.Pause();
        }

        private async void SeekByTimecodeAsync()
        {
            // Both properties are read before the first await, so the user's value is kept even
            // though the caller resets the input as soon as this method yields.
            var userInput = UserInputCurrentTimecode;
            var currentFrame = CurrentFramePlaying;
            PauseAsync();
            var range = currentFrame == null ? null : GetTimecodeRangeForFrame(currentFrame.position);
            // With no range, or a range whose in and out positions are both zero, the seek passes
            // zeros instead of range bounds; otherwise the range's positions go with the timecode.
            if (range == null ||
                (range.InFramePosition == 0 && range.OutFramePosition == 0))
            {
                await Task.Run(
                    () =>
                    _mResPlayerClient.SeekByTimecode(new Timecode
                    {
                        dropFrame = userInput.DropFrame,
                        frameCount = userInput.FrameCount,
                        frameRate = (uint) userInput.FrameRate,
                        valid = true
                    }, 0, 0));
            }
            else
            {
                await Task.Run(
                    () =>
                    _mResPlayerClient.SeekByTimecode(new Timecode
                    {
                        dropFrame = userInput.DropFrame,
                        frameCount = userInput.FrameCount,
                        frameRate = (uint) userInput.FrameRate,
                        valid = true
                    }, range.InFramePosition, range.OutFramePosition));
            }
        }

        private bool CanDisplayTimecode(FrameInfo frameInfo)
        {
            // Dashes appear when the frame, its timecode or its text is missing, when the timecode
            // is invalid, or while the player is in error.
            return frameInfo != null && frameInfo.timecode != null && frameInfo.timecode.text != null &&
                   frameInfo.timecode.valid && !mResPlayerHasErrors;
        }

        private void GetSystemAudioVolume()
        {
            SystemAudioVolume = AudioUtils.GetSystemVolumeInPercentage();
        }

        /// <summary>
        /// Order matters: IsPlayerLive and PlayingSpeed are set before the timecode update, whose
        /// choice of frame source and slider position read them. Errors are cleared last, so after
        /// a failure the first good poll still skips UpdateVideoSource, and the source returns on
        /// the following poll.
        /// </summary>
        private void UpdatePlayerInfo()
        {
            GetSystemAudioVolume();

            var playerInfo = _mResPlayerClient.GetPlayerInfo();
            if (!SOAPUtils.IsMresPLayerClientResponseGood(playerInfo))
            {
                // The null-conditional read lets a null response reach the error path with no
                // message, which selects the generic text.
                MResPlayerFailedToConnect(playerInfo?.ErrorMessage);
                return;
            }

            IsPlayerLive = playerInfo.IsLive;
            PlayingSpeed = playerInfo.PlayingSpeed;
            UpdateVideoSource(playerInfo);
            UpdateVideoPlayerHeight(playerInfo);
            UpdatePlayerTimecodesAndSlider(playerInfo);
            UpdateAudioChannels(playerInfo);
            ClearMresPlayerErrors();
        }

        private void UpdateAudioChannels(mResPlayerInfoResponse playerInfo)
        {
            IsAllAudioMuted = playerInfo.IsAllAudioMuted;
            uint audioChannelCount = playerInfo.AudioChannelCount;
            // && binds tighter than ||, so the collection is rebuilt when it is null, or when the
            // reported count differs from the current one and is above zero. A count of 0 keeps
            // the existing tracks.
            bool initializeAudioChannelCollection = AudioChannelsCollection == null ||
                                                    audioChannelCount != AudioChannelsCollection.Count &&
                                                    audioChannelCount > 0;

            if (initializeAudioChannelCollection)
            {
                InitializeAudioChannelViewModelCollection(playerInfo);
            }
        }

        private void InitializeAudioChannelViewModelCollection(mResPlayerInfoResponse playerInfo)
        {
            // The rebuild is queued to the UI thread because polls run on the update thread.
            // Tracks are numbered from 1, and each starts muted when the muted array holds its
            // index. Example: count 3 with muted index 2 gives tracks 1, 2 (muted) and 3.
            Execute.OnUIThreadAsync(() =>
            {
                AudioChannelsCollection.Clear();
                for (int audioChannelIndex = 1; audioChannelIndex <= playerInfo.AudioChannelCount; audioChannelIndex++)
                {
                    AudioChannelsCollection.Add(
                        new PlayerAudioTrackViewModel(0, audioChannelIndex,
                                                      playerInfo.MutedAudioChannelsArray.Any(
                                                          x => (x.audioChannelIndex == audioChannelIndex)),
                                                      this, true));
                }
                return Task.CompletedTask;
            });
        }

        private void UpdatePlayerTimecodesAndSlider(mResPlayerInfoResponse playerInfo)
        {
            if (!CanUpdateCurrentTimecodeFromChannelViewModel())
                CurrentFramePlaying = playerInfo.CurrentFrame;
            // No range or slider work happens until some frame is known.
            if (CurrentFramePlaying == null)
                return;

            UpdateFirstFrameAndLastFrame();
            UpdateSliderFramePosition();
        }

        private void UpdateSliderFramePosition()
        {
            if (IsFramePositionSliderBeingDragged || CurrentFramePlaying == null || FirstFrame == null || LastFrame == null)
                return;

            IsSliderUpdatingPositionFromSoap = true;
            if (IsPlayerLive)
            {
                // Live playback pins the slider to the maximum.
                SliderFramePosition = MaxSliderValue;
            }
            else
            {
                // Example: FirstFrame 1000, LastFrame 11000 and current 3500 give 2500/10000 =
                // 0.25, so the slider is set to 25000.
                var percentage = (double) (CurrentFramePlaying.position - FirstFrame.position)/
                                 (LastFrame.position - FirstFrame.position);
                SliderFramePosition = (int) (percentage*MaxSliderValue);
            }
            IsSliderUpdatingPositionFromSoap = false;
        }

        private void UpdateFirstFrameAndLastFrame()
        {
            var actualTimecodeRangeForPlayingFrame = GetTimecodeRangeForFrame(CurrentFramePlaying.position);

            // Only a changed range replaces FirstFrame and LastFrame, so those setters do not fire
            // on every pass; a failed lookup, which returns null, keeps the current ends.
            if (actualTimecodeRangeForPlayingFrame != null && !IsTimecodeRangeForPlayingFramedUpdated(actualTimecodeRangeForPlayingFrame))
            {
                TimecodeRangeForPlayingFrame = actualTimecodeRangeForPlayingFrame;
                FirstFrame = TimecodeHelper.CreateFrameInfoFromTimecode(actualTimecodeRangeForPlayingFrame.InTimecode);
                LastFrame = TimecodeHelper.CreateFrameInfoFromTimecode(actualTimecodeRangeForPlayingFrame.OutTimecode);
            }
            // Raised on every pass because color and tooltip also depend on the range grid and the
            // eating-tail flag, which can change while FirstFrame and LastFrame stay the same.
            NotifyOfPropertyChange(() => FirstFrameTimecodeColor);
            NotifyOfPropertyChange(() => FirstFrameTimecodeTooltip);
            NotifyOfPropertyChange(() => LastFrameTimecodeColor);
            NotifyOfPropertyChange(() => LastFrameTimecodeTooltip);
        }

        private bool IsTimecodeRangeForPlayingFramedUpdated(TimecodeRange actualTimecodeRangeForPlayingFrame)
        {
            // True when the stored range has the same in and out timecodes as the fresh one, so
            // the caller skips the reset; false when nothing is stored yet.
            return (TimecodeRangeForPlayingFrame != null &&
                    TimecodeRangeForPlayingFrame.InTimecode == actualTimecodeRangeForPlayingFrame.InTimecode &&
                    TimecodeRangeForPlayingFrame.OutTimecode == actualTimecodeRangeForPlayingFrame.OutTimecode);
        }

        private TimecodeRange GetTimecodeRangeForFrame(ulong framePosition)
        {
            LoopRecorderSOAP.LoopRecorderSOAPPortTypeClient soapClient = null;
            try
            {
                // A one-off SOAP client for this lookup; a nonzero result code or any exception
                // returns null, and a created client is released in finally.
                soapClient = new LoopRecorderSOAP.LoopRecorderSOAPPortTypeClient("LoopRecorderSOAP", ChannelHelper.GetSoapAddress(ChannelServerAddress, ChannelChannelNumber));
                LoopRecorderSOAP.GetTimecodeBreaksForFrameResponse response = soapClient.GetTimecodeBreakForFrame(new LoopRecorderSOAP.GetTimecodeBreakForFrame {frame = framePosition});
                if (response.@base.code != 0) return null;

                TimecodeRange timecodeRange;
                // The helper receives 1 and the channel view model's current frame along with the
                // break.
                TimecodeHelper.CreateTimecodeRange(response.timecodeBreak, ChannelViewCurrentFrame, 1, out timecodeRange);
                return timecodeRange;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (soapClient != null) DisposeSoapClient(soapClient);
            }
        }

        private void UpdateVideoSource(mResPlayerInfoResponse playerInfoResponse)
        {
            // Skipped while in error or when the response reports failure; otherwise the NDI
            // source is looked up from the player's host and stream name.
            if (mResPlayerHasErrors || !playerInfoResponse.Succeeded) return;

            VideoMonitorConnectedSource = NDIUtils.GetNDIVideoSource(playerInfoResponse.HostAddress,
                                                                               playerInfoResponse.StreamName);
        }

        private void UpdateVideoPlayerHeight(mResPlayerInfoResponse playerInfo)
        {
            // Recomputes the height from the player's reported dimensions and the current width on
            // every good poll.
            VideoPlayerHeight = NDIUtils.GetHeightInTheSameAspectRatio(playerInfo.PlayerHeight, playerInfo.PlayerWidth, VideoPlayerWidth);
        }

        private void ClearMresPlayerErrors()
        {
            // Clearing the flag does not restore the cleared source or range ends; later polls do
            // that.
            mResPlayerHasErrors = false;
            mResPlayerErrorMessage = string.Empty;
        }

        private void Dispose(bool disposing)
        {
            // Runs once. _disposed is set even when cleanup throws, since the empty catch swallows
            // every exception, including one from _view when the view never loaded.
            if (_disposed)
                return;
            if (disposing)
                // Free other state (managed objects).
                try
                {
                    // StopRemotePlayer goes first, so the update thread has stopped before the
                    // timecode and the view's receiver are disposed.
                    StopRemotePlayer();
                    _userInputCurrentTimecode?.Dispose();
                    _view.ReceiveViewer.Dispose();
                }
                catch
                {
                }
            _disposed = true;
        }

    }
}
