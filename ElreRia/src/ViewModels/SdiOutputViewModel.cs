/*
 * Backs an SDI settings screen for one channel. It tracks which video and audio channel is routed
 * to SDI output and keeps eight output-track child view models. It builds the audio-to-output
 * mapping lists that it sends on. Selection and mapping calls go to the owning ChannelViewModel,
 * and local state changes only after that call reports success. Audio routing commands run on a
 * background task, and the track collection is filled on the UI thread once the object has been
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels
{
    public sealed class SdiOutputViewModel : Screen, IAudioController
    {
        #region Private Members

        /// <summary>
        /// Owning channel; every hardware or model call is forwarded to it.
        /// </summary>
        private readonly ChannelViewModel _channelViewModel;

        /// <summary>
        /// Parsed once from the channel's ChannelNumber string; any nonzero selection index is
        /// replaced by this value.
        /// </summary>
        private readonly int _channelNumber;

        private bool _isAllAudioMuted;
        private bool _isSdiMonitorEnabled;
        private uint _selectedVideoChannel;
        private uint _selectedAudioChannel;
        private bool _isSelectedVideoChannel;
        private bool _isSelectedAudioChannel;

        #endregion

        /// <summary>
        /// Filled inside the UI-thread callback queued by the constructor, so it can still be empty
        /// just after construction returns.
        /// </summary>
        public BindableCollection<OutputAudioTrackViewModel> OutputTracksCollection { get; private set; }

        #region Public Properties

        /// <summary>
        /// Has no change notification; UpdateAudioTracks casts it to int and passes it to each
        /// output track.
        /// </summary>
        public uint AudioTracksNum { get; set; }

        public bool IsSdiMonitorEnabled
        {
            get { return _isSdiMonitorEnabled; }
            set
            {
                if (value == _isSdiMonitorEnabled)
                {
                    return;
                }
                _isSdiMonitorEnabled = value;
                NotifyOfPropertyChange(() => IsSdiMonitorEnabled);
            }
        }

        public uint SelectedVideoChannel
        {
            get { return _selectedVideoChannel; }
            set
            {
                if (value==_selectedVideoChannel)
                {
                    return;
                }
                _selectedVideoChannel = value;
                // The flag is true only when the selected video channel is this view model's own
                // channel; zero clears it.
                IsSelectedVideoChannel = _selectedVideoChannel == _channelNumber;
                NotifyOfPropertyChange(() => SelectedVideoChannel);
                NotifyOfPropertyChange(() => IsSelectedVideoChannel);
                NotifyOfPropertyChange(() => IsSelectedVideoChannelZero);
            }
        }

        public bool IsSelectedVideoChannel
        {
            get { return _isSelectedVideoChannel; }
            set
            {
                if (value == _isSelectedVideoChannel)
                {
                    return;
                }
                _isSelectedVideoChannel = value;
                NotifyOfPropertyChange(() => IsSelectedVideoChannel);
                NotifyOfPropertyChange(() => IsSelectedVideoChannelZero);  
            }
        }

        /// <summary>
        /// Computed with no backing field, so the setters above raise its change notification by
        /// hand.
        /// </summary>
        public bool IsSelectedVideoChannelZero {
            get { return _selectedVideoChannel == 0; }
        }

        public bool IsSelectedAudioChannelZero
        {
            get { return _selectedAudioChannel == 0; }
        }

        public bool IsSelectedAudioChannel
        {
            get { return _isSelectedAudioChannel; }
            set
            {
                if (value == _isSelectedAudioChannel)
                {
                    return;
                }
                _isSelectedAudioChannel = value;
                NotifyOfPropertyChange(() => IsSelectedAudioChannel);
                NotifyOfPropertyChange(() => IsSelectedAudioChannelZero);
            }
        }

        public uint SelectedAudioChannel
        {
            get { return _selectedAudioChannel; }
            set
            {
                if (value==_selectedAudioChannel)
                {
                    return;
                }
                _selectedAudioChannel = value;
                NotifyOfPropertyChange(() => SelectedAudioChannel);
                // Changing the audio channel can drop the video selection back to 0 when the two
                // no longer match; see CheckVideoChannel.
                CheckVideoChannel(_selectedAudioChannel);
                NotifyOfPropertyChange(() => IsSelectedAudioChannelZero);
            }
        }

        public bool IsAllAudioMuted
        {
            get
            {
                return _isAllAudioMuted;
            }
            set
            {
                if (value == _isAllAudioMuted)
                {
                    return;
                }
                _isAllAudioMuted = value;
                NotifyOfPropertyChange(() => IsAllAudioMuted);
                NotifyOfPropertyChange(() => IsSelectedAudioChannelZero);
            }
        }

        #endregion

        #region Constructors

        public SdiOutputViewModel(ChannelViewModel channelViewModel)
        {
            _channelViewModel = channelViewModel;
            // Int32.Parse throws FormatException if ChannelNumber is not numeric, so construction
            // fails for such a channel.
            _channelNumber = Int32.Parse(_channelViewModel.Channel.ChannelNumber);
            const int maxAudioOutputs = 8;
            DisplayName = "SDI Settings";
            OutputTracksCollection = new BindableCollection<OutputAudioTrackViewModel>();
            IsSelectedVideoChannel = false;
            IsSelectedAudioChannel = false;
            // Work is queued with OnUIThreadAsync so the bindable collection is changed on the UI
            // thread.
            Execute.OnUIThreadAsync(() =>
            {
                OutputTracksCollection.Clear();
                for (var i = 0; i < maxAudioOutputs; i++)
                {
                    // Output numbers are 1-based (1 to 8); the child receives this controller, 16
                    // and the channel number.
                    var outputTrack = new OutputAudioTrackViewModel(i+1, this, 16, _channelNumber);
                    OutputTracksCollection.Add(outputTrack);
                }
                // Computes IsAllAudioMuted from the new tracks before they are refreshed with the
                // current AudioTracksNum.
                AllTracksMuted();
                UpdateAudioTracks();
                return Task.CompletedTask;
            });
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Leaves only the track whose OutputTrackIndex matches selected and clears the rest,
        /// giving single-choice behaviour; every track sharing that index stays untouched.
        /// </summary>
        public void CheckSelected(int outputTrackIndex)
        {
            foreach (var outputTv in OutputTracksCollection.Where(outputTv => outputTv.OutputTrackIndex != outputTrackIndex))
            {
                outputTv.IsSelected = false;
            }
        }

        public void UpdateAudioTracks()
        {
            foreach (var outputTrack in OutputTracksCollection)
            {
                outputTrack.UpdateAudioTracks((int)AudioTracksNum, _channelNumber);
            }
        }

        /// <summary>
        /// The Set/Remove/Mute/Unmute methods below run the channel call on a thread-pool task so
        /// the UI thread is not blocked; SetAudioTrackForOutput and SetOutputForAudioTrackAsync
        /// make the same call, as do the two Remove methods.
        /// </summary>
        public async void SetAudioTrackForOutput(int channelIndex, int outputIndex, int trackIndex)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.SelectAudioTrackForOutput((uint)channelIndex, (uint)outputIndex, (uint)trackIndex));
        }

        public async void RemoveAudioTrackForOutput(int channelIndex, int outputIndex, int trackIndex)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.RemoveAudioTrackForOutput((uint)channelIndex, (uint)outputIndex, (uint)trackIndex));
        }

        public async void MuteAudioTrackAsync(int channelIndex, int trackIndex)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.MuteTrack((uint)channelIndex, (uint)trackIndex));
        }

        public async void SetOutputForAudioTrackAsync(int channelIndex, int outputIndex, int trackIndex)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.SelectAudioTrackForOutput((uint)channelIndex, (uint)outputIndex, (uint)trackIndex));
        }

        public async void RemoveOutputForAudioTrackAsync(int channelIndex, int outputIndex, int trackIndex)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.RemoveAudioTrackForOutput((uint)channelIndex, (uint)outputIndex, (uint)trackIndex));
        }

        public async void UnmuteAudioTrackAsync(int channelIndex, int trackIndex)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.UnmuteTrack((uint)channelIndex, (uint)trackIndex));
        }

        public async void SetAudioMapping(int audioChannelIndex, List<List<int>> audioMapping, bool clearChannelsFirst)
        {
            await System.Threading.Tasks.Task.Run(() => _channelViewModel.SetAudioMapping(audioChannelIndex, audioMapping, clearChannelsFirst));
        }

        public void UpdateAvailableOutputs()
        {
            _channelViewModel.UpdateAvailableOutputs();
        }

        /// <summary>
        /// Does nothing while no video channel is selected. Otherwise it unmutes track 0 of the
        /// channel when every track is muted and mutes it when any track is not.
        /// </summary>
        public void ToggleAudio(int channelIndex)
        {
            if (SelectedVideoChannel == 0)
            {
                return;
            }

            var isSuccessfull = AllTracksMuted() ? _channelViewModel.UnmuteTrack((uint)channelIndex, 0) : _channelViewModel.MuteTrack((uint)channelIndex, 0);

            if (isSuccessfull)
            {
                // AllTracksMuted runs again here so the value passed on reflects the state after
                // the mute or unmute call.
                ChangeAllTracks(!AllTracksMuted());
                _channelViewModel.WarnOfSdiSettingsUpdate();
            }
        }

        /// <summary>
        /// Any nonzero index becomes this channel's own number, and 0 deselects. For example, on
        /// channel 2, calls with 3 or 2 both select 2.
        /// </summary>
        public void SelectVideoChannel(uint channelIndex)
        {
            if (channelIndex > 0)
            {
                channelIndex = (uint)_channelNumber;
            }

            var isSuccessfull = _channelViewModel.SelectVideoChannel(channelIndex);

            if (isSuccessfull)
            {
                // SelectedVideoChannel is set before SelectedAudioChannel. When the audio setter
                // then runs CheckVideoChannel, the two already match and the video selection is
                // kept.
                SelectedVideoChannel = channelIndex;
                
                if (SelectedVideoChannel == 0)
                {
                    return;
                }

                IsSelectedVideoChannel = true;
                // After a video channel is selected, the same channel is also selected for audio.
                // A failure there leaves video selected and audio unchanged.
                isSuccessfull = _channelViewModel.SelectAudioChannel(channelIndex);
                if (isSuccessfull)
                {
                    SelectedAudioChannel = channelIndex;
                    IsSelectedAudioChannel = true;
                }
            }
        }

        /// <summary>
        /// Uses the same index rule as SelectVideoChannel. Setting SelectedAudioChannel may
        /// deselect video through CheckVideoChannel.
        /// </summary>
        public void SelectAudioChannel(uint channelIndex)
        {
            if (channelIndex > 0)
            {
                channelIndex = (uint)_channelNumber;
            }
            
            var isSuccessfull = _channelViewModel.SelectAudioChannel(channelIndex);

            if (isSuccessfull)
            {
                SelectedAudioChannel = channelIndex;
                IsSelectedAudioChannel = channelIndex > 0;
            }
        }

        /// <summary>
        /// Returns early when no video channel is selected or when it already equals the given
        /// channel. Otherwise it asks the channel to deselect video and sets SelectedVideoChannel
        /// to 0 only if that call succeeds.
        /// </summary>
        public void CheckVideoChannel(uint channelIndex)
        {
            if (SelectedVideoChannel == 0)
            {
                return;
            }

            if (SelectedVideoChannel == channelIndex)
            {
                return;
            }

            var isSuccessfull = _channelViewModel.SelectVideoChannel(0);

            if (isSuccessfull)
            {
                SelectedVideoChannel = 0;
            }
        }

        public void ChangeAllTracks(bool value)
        {
        }

        /// <summary>
        /// Returns false at the first unmuted audio track in any output. It returns true when no
        /// track is unmuted, including when the collection is empty. IsAllAudioMuted is updated on
        /// both paths.
        /// </summary>
        public bool AllTracksMuted(bool ignoreDisabled = false)
        {
            IsSelectedAudioChannel = _isSelectedAudioChannel;
            foreach (var outputTv in OutputTracksCollection)
            {
                foreach (var audioTv in outputTv.AudioTracksCollection)
                {
                    if (!audioTv.IsAudioTrackMuted)
                    {
                        IsAllAudioMuted = false;
                        return false;
                    }
                }
            }

            IsAllAudioMuted = true;
            return true;
        }

        /// <summary>
        /// Sends eight empty lists for channel 1 with clearChannelsFirst set, while ClearMapping
        /// below targets this view model's own channel without it.
        /// </summary>
        public void ClearAllMapping()
        {
            var channelMapping = ClearAudioMapping();
            SetAudioMapping(1, channelMapping, clearChannelsFirst: true);
        }

        public void ClearMapping()
        {   
            var channelMapping = ClearAudioMapping();
            SetAudioMapping(_channelNumber, channelMapping, clearChannelsFirst: false);
        }

        /// <summary>
        /// Maps this channel's stereo pair onto two consecutive outputs. For channel 2, audioIndex
        /// is 3, so list 2 gets 3 and list 3 gets 4. Channel 1 gives lists 0 and 1 holding 1 and 2.
        /// </summary>
        public void PairMapping()
        {
            var channelIndex = _channelNumber;
            var audioIndex = (channelIndex * 2) - 1;
            var channelMapping = ClearAudioMapping();
            channelMapping[(audioIndex - 1)].Add(audioIndex);
            channelMapping[(audioIndex)].Add(audioIndex+1);
            SetAudioMapping(channelIndex, channelMapping, clearChannelsFirst: false);
        }

        /// <summary>
        /// One-to-one mapping: list i holds i+1, so output 1 carries track 1 and so on through 8.
        /// </summary>
        public void DefaultMapping()
        {
            var channelMapping = ClearAudioMapping();
            const int numAudios = 8;
            for (var i = 0; i < numAudios; i++)
            {
                channelMapping[i].Add(i+1);
            }
            SetAudioMapping(_channelNumber, channelMapping, clearChannelsFirst: true);
        }

        /// <summary>
        /// Returns a new list of eight empty inner lists, one per audio output, so callers can add
        /// entries without affecting other calls.
        /// </summary>
        private List<List<int>> ClearAudioMapping()
        {
            const int numAudios = 8;
            var audioMapping = new List<List<int>>();
            for (int i = 0; i < numAudios; i++)
            {
                var channelTracks = new List<int>();
                audioMapping.Add(channelTracks);
            }
            return audioMapping;
        }

        #endregion
    }
}
