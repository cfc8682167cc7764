/*
 * Part of the channel view model that talks to the loop recorder service through _loopRecorderSoap
 * and turns the replies into view state. It polls SDI output settings and pushes them into
 * SdiOutputViewModel, and it keeps the in and out timecodes consistent with each other. It starts,
 * restarts and force-stops clips, toggles chunking and camera auto-record modes, and steps through
 * the paged clip, camera clip, log and timecode history lists. Shared fields such as
 * _unavailableOutputs, _lastAudioMappingInfoFromSoap and CurrentRecordingClipId carry state from
 * one call to the next. Long-running service calls run on background threads or a
 * BackgroundWorker.
 */
namespace ElreRia.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using Caliburn.Micro;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using ElreRia.Events;
    using ElreRia.Events.Repository;
    using ElreRia.LoopRecorderSOAP;
    using ElreRia.Model;
    using ElreRia.Model.Interfaces;
    using ElreRia.Properties;
    using ElreRia.Utils;
    using ElreRia.ViewModels.Interfaces;
    using ToastNotifications.Messages;

    public partial class ChannelViewModel : Screen, IChannelViewModel, IDisposable, IDataErrorInfo,
        IHandle<EntityAddedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<RecordProfile>>,
        IHandle<EntityDeletedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<Channel>>,
        IHandle<EntityAddedEvent<WildRecordNaming>>, IHandle<EntityUpdatedEvent<WildRecordNaming>>,
        IHandle<EntityDeletedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<Clipnaming>>, 
        IHandle<ClipNamingIsValidUpdatedEvent>, IHandle<EntityAddedEvent<Server>>, IHandle<EntityUpdatedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>
        ,IHandle<MresPLayerMonitorOpenedEvent>
    {
        #region Events
        /// <summary>
        /// Refreshes the profile and the three can-start flags only when the updated profile is the
        /// one this channel uses, matched by Id. Updates to other profiles are ignored.
        /// </summary>
        public Task HandleAsync(EntityUpdatedEvent<RecordProfile> message, CancellationToken cancellationToken)
        {
            // RecordProfile is checked for null first, because a channel with no profile has
            // nothing to compare.
            if (RecordProfile != null && RecordProfile.Id == message.Entity.Id)
            {
                this.NotifyOfPropertyChange(() => this.RecordProfile);
                this.NotifyOfPropertyChange(() => this.CanStartRecording);
                this.NotifyOfPropertyChange(() => this.CanStartWildRecording);
                this.NotifyOfPropertyChange(() => this.CanStartSeamlessRecording);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Re-resolves the server address only when the updated server is the one this channel
        /// points to. A channel with no server ignores every server update.
        /// </summary>
        public Task HandleAsync(EntityUpdatedEvent<Server> message, CancellationToken cancellationToken)
        {
            if (Channel.Server != null &&
                Channel.Server.Id == message.Entity.Id)
            {
                this.ConvertServerAddressToIPv4();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Any wild-record naming update re-evaluates CanStartWildRecording, whichever naming
        /// changed, since there is no Id check here.
        /// </summary>
        public Task HandleAsync(EntityUpdatedEvent<WildRecordNaming> message, CancellationToken cancellationToken)
        {
            this.NotifyOfPropertyChange(() => this.CanStartWildRecording);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Manual trigger: it passes automatic = false so the PeriodicProfileValidation setting is
        /// bypassed, and cancelBusy = true so a run already in progress is cancelled.
        /// </summary>
        public void ValidateProfile()
        {
            this.ResetProfileValidator(true, false);
        }

        /// <summary>
        /// Resets the valid and invalid profile flags and, when allowed, starts the background
        /// validation worker. The guards are checked in order: the periodic setting for automatic
        /// calls, then an active recording, then a missing or invalid profile, then a busy worker.
        /// </summary>
        public void ResetProfileValidator(bool cancelBusy = true, bool automatic = true)
        {
            // This notification is raised before any early return, so the audio mapping enablement
            // refreshes on every call, including skipped ones.
            this.NotifyOfPropertyChange(() => this.IsAudioMappingEnabled);
            if (automatic && !(bool)Settings.Default["PeriodicProfileValidation"])
            {
                return;
            }

            // Validation is skipped while recording, and the flags keep their previous values
            // because the reset below has not run yet.
            if (this.IsRecording)
            {
                return;
            }

            // Both flags are cleared before the profile check, so a null or invalid profile leaves
            // the channel showing neither valid nor invalid.
            this.IsInvalidProfile = false;
            this.IsValidProfile = false;
            if (this.RecordProfile == null || !this.RecordProfile.IsValid)
            {
                return;
            }

            // A busy worker with cancelBusy set is only asked to cancel; this call does not start
            // a new run after it. A busy worker with cancelBusy false is left alone.
            if (this._validateProfileBackgroundWorker.IsBusy && cancelBusy)
            {
                this._validateProfileBackgroundWorker.CancelAsync();
                return;
            }

            if (!this._validateProfileBackgroundWorker.IsBusy)
            {
                this._validateProfileBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Raises a change notification for SdiSettingsChanged so bindings re-read it. No value is
        /// set here.
        /// </summary>
        public void WarnOfSdiSettingsUpdate()
        {
            this.NotifyOfPropertyChange(() => this.SdiSettingsChanged);
        }
        #endregion

        #region Actions
        /// <summary>
        /// Returns false only when outputIndex appears in _unavailableOutputs. A null or empty list
        /// means every output is available. Example: list [1, 3] gives false for 3 and true for 2.
        /// </summary>
        public bool IsAudioOutputAvailable(int outputIndex)
        {
            if (_unavailableOutputs == null || _unavailableOutputs.Count == 0)
            {
                return true;
            }
            foreach (int index in _unavailableOutputs)
            {
                if (index == outputIndex)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets IsDisabled on every output track view model from the current _unavailableOutputs.
        /// It is called after that list is replaced in UpdateSdiSettings.
        /// </summary>
        public void UpdateAvailableOutputs()
        {
            foreach (OutputAudioTrackViewModel outputTrackViewModel in SdiOutputViewModel.OutputTracksCollection)
            {
                if (IsAudioOutputAvailable(outputTrackViewModel.OutputTrackIndex))
                {
                    outputTrackViewModel.IsDisabled = false;
                }
                else
                {
                    outputTrackViewModel.IsDisabled = true;
                }
            }
        }

        /// <summary>
        /// Compares row by row against the last mapping received from the server. A null stored
        /// mapping always counts as changed. A different row count also counts as changed.
        /// </summary>
        public bool AudioMappingInfoChanged(int[][] audioMappingInfo)
        {
            if (_lastAudioMappingInfoFromSoap == null || _lastAudioMappingInfoFromSoap.Length != audioMappingInfo.Length)
            {
                return true;
            }
            // Rows are compared in order, so the same track numbers listed in a different order
            // within a row count as changed.
            for (int i = 0; i < audioMappingInfo.Length; i++)
            {
                if (_lastAudioMappingInfoFromSoap[i].Length != audioMappingInfo[i].Length)
                {
                    return true;
                }
                for (int j = 0; j < audioMappingInfo[i].Length; j++)
                {
                    if (audioMappingInfo[i][j] != _lastAudioMappingInfoFromSoap[i][j])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when every row is empty, meaning no audio track is routed to any output. An
        /// empty outer array also returns true.
        /// </summary>
        public bool AudioMappingIsMuted(int[][] audioMappingInfo)
        {
            foreach (int[] trackTracks in audioMappingInfo)
            {
                if (trackTracks.Length != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Order-sensitive comparison of the stored list against the new array: [1, 2] and [2, 1]
        /// count as changed. _unavailableOutputs must not be null here, and UpdateSdiSettings
        /// checks only the incoming array.
        /// </summary>
        public bool UnavailableOutputsChanged(int[] unavailableOutputs)
        {
            if (_unavailableOutputs.Count != unavailableOutputs.Length)
            {
                return true;
            }
            for (int i = 0; i < _unavailableOutputs.Count; i++)
            {
                if (_unavailableOutputs[i] != unavailableOutputs[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Deep-copies the jagged array into nested lists, keeping the row count, the order, and
        /// any empty rows. For example, [[1, 2], []] becomes [[1, 2], []].
        /// </summary>
        private List<List<int>> ConvertToList(IEnumerable<int[]> array)
        {
            List<List<int>> listOfList = new List<List<int>>();
            foreach (int[] tracks in array)
            {
                listOfList.Add(new List<int>());
                foreach (int i in tracks)
                {
                    listOfList.Last().Add(i);
                }
            }
            return listOfList;
        }

        /// <summary>
        /// Pulls the SDI settings for this channel and multiviewer from the service and applies
        /// them to SdiOutputViewModel. This covers output availability, the audio track routing per
        /// output, the selected video and audio channels, the monitor flag and the track count. Any
        /// exception, including a non-numeric ChannelNumber, is caught and logged, so a failed poll
        /// leaves the earlier view state in place.
        /// </summary>
        public void UpdateSdiSettings()
        {
            if (_loopRecorderSoap == null)
            {
                return;
            }

            try
            {
                // ChannelNumber is parsed with uint.Parse, which throws on text that is not a
                // number; the catch below handles that.
                uint channelIndex = uint.Parse(_channel.ChannelNumber);
                var sdiSettings = this._loopRecorderSoap.GetSdiSettings(new GetSdiSettings
                {
                    channel = channelIndex,
                    multiviewerIndex = _multiviewerIndex
                });
                this.IsSdiAvailable = sdiSettings.sdiAvailable;
                // The unavailable outputs are replaced only when the server sent a list that
                // differs from the stored one, which avoids touching every output track on each
                // poll.
                if (this.SdiOutputViewModel != null && sdiSettings.unavailableOutputs != null && UnavailableOutputsChanged(sdiSettings.unavailableOutputs))
                {
                    _unavailableOutputs = new List<int>(sdiSettings.unavailableOutputs);
                    UpdateAvailableOutputs();
                }
                int[][] audioMappingInfo = sdiSettings.audioMappingInfo;
                // This first muted value is used only when the mapping is unchanged. A changed
                // mapping recomputes it below from the tracks actually switched on.
                bool trackIsMuted = AudioMappingIsMuted(audioMappingInfo);
                if (this.SdiOutputViewModel != null)
                {
                    // Row i of audioMappingInfo lists the 1-based audio track numbers routed to
                    // output i. Each track in output i is switched on if listed, otherwise off.
                    // Example: row [2, 4] with tracks 1 to 4 calls SetAudioTrack(0, false), (1,
                    // true), (2, false) and (3, true). OutputTracksCollection is indexed by the
                    // row number, so it needs at least as many entries as there are rows.
                    if (AudioMappingInfoChanged(audioMappingInfo))
                    {
                        // The value starts as muted and becomes unmuted as soon as one listed
                        // track matches an existing track.
                        trackIsMuted = true;
                        bool atLestOneTrackAdded = false;
                        if (this.SdiOutputViewModel.OutputTracksCollection != null)
                        {
                            for (int i = 0; i < audioMappingInfo.Length; i++)
                            {
                                foreach (var track in this.SdiOutputViewModel.OutputTracksCollection[i].AudioTracksCollection)
                                {
                                    atLestOneTrackAdded = true;
                                    // turnOffTrack holds the track's 1-based index until a match
                                    // sets it to -1. Only tracks with no match reach the
                                    // SetAudioTrack(..., false) call below.
                                    int turnOffTrack = track.AudioTrackIndex;
                                    foreach (int trackNumber in audioMappingInfo[i])
                                    {
                                        if (track.AudioTrackIndex == trackNumber)
                                        {
                                            // Do not turn off this track
                                            turnOffTrack = -1;

                                            // Track numbers are 1-based, while SetAudioTrack takes
                                            // a 0-based position, hence the minus one.
                                            this.SdiOutputViewModel.OutputTracksCollection[i].SetAudioTrack(trackNumber - 1, true);
                                            trackIsMuted = false;
                                        }
                                    }
                                    if (turnOffTrack >= 0)
                                    {
                                        this.SdiOutputViewModel.OutputTracksCollection[i].SetAudioTrack(turnOffTrack - 1, false);
                                    }
                                }
                            }

                            IsAllAudioMuted = this.SdiOutputViewModel.AllTracksMuted(false);
                        }
                        // When no output has any audio tracks yet, the mapping is not stored, so
                        // the next poll sees it as changed again and retries the routing.
                        if (atLestOneTrackAdded) // We only set _lastAudioMappingInfoFromSoap when there is at leat one track
                        {
                            _lastAudioMappingInfoFromSoap = audioMappingInfo;
                            if (!trackIsMuted)
                            {
                                // _lastAudioMapping is updated only for an unmuted mapping, so it
                                // keeps the last routing that had at least one track on.
                                _lastAudioMapping = ConvertToList(audioMappingInfo);
                            }
                        }
                    }

                    this.SdiOutputViewModel.SelectedVideoChannel = sdiSettings.videoChannelIndex;
                    this.SdiOutputViewModel.SelectedAudioChannel = sdiSettings.audioChannelIndex;
                    // This channel is the selected audio channel when the server's audio channel
                    // index equals this channel's number.
                    this.IsSelectedAudioChannel = sdiSettings.audioChannelIndex == channelIndex;
                    this.SdiOutputViewModel.IsSdiMonitorEnabled = sdiSettings.sdiEnabled;
                    this.SdiOutputViewModel.AudioTracksNum = sdiSettings.audioTracksNum;
                    this.SdiOutputViewModel.UpdateAudioTracks();

                    // Assigning the backing field skips whatever the IsAllAudioMuted setter does.
                    // The two notifications below refresh the properties that depend on it.
                    _isAllAudioMuted = trackIsMuted;
                    NotifyOfPropertyChange(() => this.IsSelectedAudioChannelAndNotMuted);
                    NotifyOfPropertyChange(() => this.IsSelectedVideoChannelZero);
                }
            }
            catch (Exception e)
            {
                Logger.Error(String.Format("Error updating SDI settings {0}: ", Channel.Name), e);
            }
        }

        /// <summary>
        /// Sets the out timecode for a ganged stop. With no entries returned for stopTimecode, the
        /// requested timecode is used as it is; otherwise the last entry of the returned list is
        /// used.
        /// </summary>
        public void GangStop(MresTimecode stopTimecode)
        {
            var overlappingRecords = GetTimecodeAvailableListOrderedByDate(stopTimecode);
            if (overlappingRecords.Count == 0)
            {
                OutTimecode = stopTimecode;
            }
            else
            {
                OutTimecode = overlappingRecords.Last();
            }
        }

        /// <summary>
        /// True when the distance to the end reported for the current recording is 10 or less. The
        /// out value is discarded. Example: 12 gives false, 10 gives true, and a negative value
        /// also gives true.
        /// </summary>
        public bool IsChannelInRealTime()
        {
            long framesToEndInSeconds = GetCurrentRecordingFramesDistanceToEndInSeconds(out var _);
            return framesToEndInSeconds <= 10;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Applies a new out timecode and reconciles it with the in timecode. An invalid out clears
        /// its date and resets the clip duration. A valid out with a valid in earlier than it
        /// recomputes the duration and resends the stop criteria. A valid out at or before the in
        /// resets the in timecode instead.
        /// </summary>
        public void ApplyMresTimecodeToOutTimecode(MresTimecode newTimecode)
        {
            // The backing field is written directly and the change is raised by hand, so the
            // OutTimecode setter's own logic does not run.
            this._outTimecode = newTimecode;
            this.NotifyOfPropertyChange(() => this.OutTimecode);
            this.OutTimecode.FramePosition = newTimecode.FramePosition;
            this.OutTimecodeDate = newTimecode.TimecodeDate;
            // Remembers this value as the last requested out timecode, which is separate from what
            // the validity checks below may change.
            this._lastAskedOutTimecode = this._outTimecode;
            if (!this.IsOutTimecodeValid)
            {
                this.CanShowCalendarForOutTimecode = false;
                this.OutTimecodeDate = null;
                this.ClipDuration = TimecodeHelper.CreateDefaultTimecode(this.CurrentFrameInfo);
                if (this.IsRecording)
                {
                    // While recording, an invalid out timecode also discards the duration already
                    // applied to the clip being recorded.
                    DiscardPreviousDurationForCurrentRecordingClip();
                }
            }
            else
            {
                if (this.IsInTimecodeValid)
                {
                    this.CanShowCalendarForInTimecode = false;
                    this.CanShowCalendarForOutTimecode = false;
                    // Frame positions decide the order. Example: in 100 and out 250 give a
                    // duration from GetDurationFromInAndOut, while in 300 and out 250 reset the in
                    // timecode to the default.
                    if (this.InTimecode.FramePosition < this.OutTimecode.FramePosition)
                    {
                        this.ClipDuration = this.GetDurationFromInAndOut();
                        SendNewStopCriteriaForCurrentRecordingClip();
                    }
                    else
                    {
                        this.InTimecode = TimecodeHelper.CreateDefaultTimecode(this.CurrentFrameInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ApplyMresTimecodeToOutTimecode with the roles swapped. Unlike the out version,
        /// an invalid in timecode leaves ClipDuration untouched and does not discard a recording's
        /// duration. An in at or after a valid out resets the out timecode.
        /// </summary>
        public void ApplyMresTimecodeToInTimecode(MresTimecode newTimecode)
        {
            // The backing field is written directly and the notification is raised by hand, so the
            // InTimecode setter logic is bypassed.
            _inTimecode = newTimecode;
            NotifyOfPropertyChange(() => InTimecode);
            InTimecode.FramePosition = newTimecode.FramePosition;
            InTimecodeDate = newTimecode.TimecodeDate;
            _lastAskedInTimecode = _inTimecode;
            if (!IsInTimecodeValid)
            {
                CanShowCalendarForInTimecode = false;
                InTimecodeDate = null;
            }
            else
            {
                if (IsOutTimecodeValid)
                {
                    CanShowCalendarForInTimecode = false;
                    CanShowCalendarForOutTimecode = false;
                    if (InTimecode.FramePosition < OutTimecode.FramePosition)
                    {
                        ClipDuration = GetDurationFromInAndOut();
                        SendNewStopCriteriaForCurrentRecordingClip();
                    }
                    else
                    {
                        // The in timecode wins a conflict, so the out timecode falls back to the
                        // default built from CurrentFrameInfo.
                        OutTimecode = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
                    }
                }
            }
        }
        
        /// <summary>
        /// These three methods only forward to ChannelCriticalErrorsService. The dismissal rules
        /// are kept there.
        /// </summary>
        public void DismissAllCriticalErrors()
        {
            ChannelCriticalErrorsService.DismissAllCriticalErrors();
        }

        public void DismissSignalError()
        {
            ChannelCriticalErrorsService.DismissSignalError();
        }

        public void DismissCriticalError(ICriticalError criticalError)
        {
            ChannelCriticalErrorsService.DismissCriticalError(criticalError);
        }

        /// <summary>
        /// Publishes the navigation event on the UI thread. The returned task is not awaited, so
        /// this returns before any handler runs.
        /// </summary>
        public void GoToServerSettings()
        {
            EventAggregator.PublishOnUIThreadAsync(new GoToServerSettingsEvent(Channel));
        }

        /// <summary>
        /// Asks for confirmation and proceeds only on Yes. It sends a DeleteLogHistory request with
        /// no fields set, then reloads the history. A service failure is logged, and no error box
        /// is shown.
        /// </summary>
        public void DeleteLogHistory()
        {
            var result = mResUILibrary.Helpers.MessageBoxHelper.ShowYesNoCancel($"Do you want to delete all Log history for channel {Name} ?", MessageBoxImage.Error, "Yes", "No", "Cancel");
            if (result == MessageBoxResult.Yes)
            {
                try
                {
                    var _deleteLogHistory = new DeleteLogHistory();
                    _loopRecorderSoap.DeleteLogHistory(_deleteLogHistory);
                    // The reload follows the delete, so the list shows what the server kept after
                    // the deletion.
                    UpdateLogHistory();
                }
                catch (Exception e)
                {
                    Logger.Error($"Error deleting logs from channel {Channel.Name}: ", e);
                }
            }
        }

        #region CameraClipPages
        /// <summary>
        /// Valid page numbers are 1 through CameraClipListTotalPages. With zero total pages, no
        /// page number is valid. The three validators below follow the same rule for their own
        /// lists.
        /// </summary>
        public bool ValidateCameraClipListPageNumber(int pageNumber)
        {
            return pageNumber > 0 && pageNumber <= CameraClipListTotalPages;
        }
        #endregion CameraClipPages

        #region ClipPages
        public bool ValidateClipListPageNumber(int pageNumber)
        {
            return pageNumber > 0 && pageNumber <= ClipListTotalPages;
        }
        #endregion

        #region LogInfoListPages
        public bool ValidateLogInfoListPageNumber(int pageNumber)
        {
            return pageNumber > 0 && pageNumber <= LogInfoListTotalPages;
        }
        #endregion LogInfoListPages

        #region TimecodeHistoryPages
        public bool ValidateTimecodeHistoryPageNumber(int pageNumber)
        {
            return pageNumber > 0 && pageNumber <= TimecodeHistoryTotalPages;
        }
        #endregion

        #region CameraClipPages
        public void GoToFirstPageClipList()
        {
            ClipListPageNumber = 1;
        }

        /// <summary>
        /// Steps back or forward by one without checking against 1..TotalPages;
        /// ValidateClipListPageNumber expresses that range. The other Previous and Next page
        /// methods below behave the same way for their lists.
        /// </summary>
        public void GoToPreviousPageClipList()
        {
            ClipListPageNumber -= 1;
        }

        #endregion CameraClipPages

        #region ClipPages
        /// <summary>
        /// Jumps to the last page by copying the current total, so a total of 0 sets the page
        /// number to 0.
        /// </summary>
        public void GoToLastPageCameraClipList()
        {
            CameraClipListPageNumber = CameraClipListTotalPages;
        }

        public void GoToFirstPageCameraClipList()
        {
            CameraClipListPageNumber = 1;
        }

        public void GoToPreviousPageCameraClipList()
        {
            CameraClipListPageNumber -= 1;
        }

        public void GoToNextPageCameraClipList()
        {
            CameraClipListPageNumber += 1;
        }
        

        public void GoToNextPageClipList()
        {
            ClipListPageNumber += 1;
        }

        public void GoToLastPageClipList()
        {
            ClipListPageNumber = ClipListTotalPages;
        }
        #endregion

        #region LogInfoListPages
        public void GoToFirstPageLogInfoList()
        {
            LogInfoListPageNumber = 1;
        }

        public void GoToPreviousPageLogInfoList()
        {
            LogInfoListPageNumber -= 1;
        }

        public void GoToNextPageLogInfoList()
        {
            LogInfoListPageNumber += 1;
        }

        public void GoToLastPageLogInfoList()
        {
            LogInfoListPageNumber = LogInfoListTotalPages;
        }
        #endregion LogInfoListPages

        #region TimecodeHistoryPages
        public void GoToFirstPageTimecodeHistory()
        {
            TimecodeHistoryPageNumber = 1;
        }

        public void GoToPreviousPageTimecodeHistory()
        {
            TimecodeHistoryPageNumber -= 1;
        }

        public void GoToNextPageTimecodeHistory()
        {
            TimecodeHistoryPageNumber += 1;
        }

        public void GoToLastPageTimecodeHistory()
        {
            TimecodeHistoryPageNumber = TimecodeHistoryTotalPages;
        }
        #endregion

        /// <summary>
        /// This runs on a background thread. It does nothing, apart from logging a warning, when no
        /// clip is recording. The stop request is sent before the local flags change. An exception
        /// from the SOAP call is not caught here and is left to the caller.
        /// </summary>
        public void ExecuteForceStopCameraClip(CameraClipInfo clip)
        {
            if (string.IsNullOrEmpty(CurrentRecordingClipId))
            {
                Logger.Warn("Current Recording Clip Id is null. Ignoring call to ExecuteForceStopCameraClip");
                return;
            }
            // The stop request targets CurrentRecordingClipId, the clip recording now on this
            // channel.
            Logger.Info($"Channel {Name} - Force Stop Camera Clip Id {CurrentRecordingClipId}");
            var actionResult = new ClipCreationStop
            {
                stopCriteria = new CriteriaForceStop(),
                clipId = CurrentRecordingClipId
            };
            _loopRecorderSoap.ClipCreationStop(actionResult);
            IsStopRecordingPressed = true;
            IsStartSeamlessRecordingPressed = true;
            _isRecordingWildcard = false;
        }

        /// <summary>
        /// Asks for confirmation and returns on No or Cancel. Otherwise the force-stop runs on a
        /// new thread so the service call does not block the UI, and any exception from it is
        /// logged there.
        /// </summary>
        public void StopCameraClip(CameraClipInfo clip)
        {
            string message = "Do you want to force stop clip with name " + clip.ClipName + " in channel " + Name + " ?";
            MessageBoxResult result = mResUILibrary.Helpers.MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Warning, "Yes", "No", "Cancel");
            if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
            {
                return;
            }
            new System.Threading.Thread(() => {
                // Run on Background thread
                try
                {
                    ExecuteForceStopCameraClip(clip);
                }
                catch (Exception e)
                {
                    Logger.Error($"Channel {Name} - Error while force stopping camera clip: ", e);
                }
            }).Start();

        }

        /// <summary>
        /// Starts recording a camera clip in three service steps: create the clip from the
        /// clip-naming pattern and the clip's start timecode, notify the camera start, then read
        /// back the clip info. Each failing step calls ResetStateAfterFailedRecording and returns.
        /// A null clip returns before any state changes.
        /// </summary>
        public void RecordCameraClip(CameraClipInfo clip)
        {
            try
            {
                if (clip == null)
                {
                    return;
                }

                // The recording flags are raised before any service call so the view reflects the
                // pending start, and every failure path below resets them.
                IsRecording = true;
                IsWaitingForClipToStart = true;

                string clipNamePattern = GetClipnamingFilename();
                var clipName = NamingHelper.GetHumanReadableClipName(clipNamePattern);

                var clipConfigurationXml = CreateXmlForNewClip(clipNamePattern, clip.StartTimecode, out List<CheckInAafAction> checkInActionTemplates, false);
                var response = GetResponseFromClipCreationRequest(clipConfigurationXml, clipNamePattern, clipName);
                // The clip Id, name and camera clip are stored before the response code is
                // checked, so the failure log below can report the Id.
                CurrentRecordingClipId = response.clipId;
                CurrentRecordingClipName = clipName;
                _currentRecordingCameraClip = clip;
                if (response.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error while creating camera clip with Id", response.@base);
                    ResetStateAfterFailedRecording();
                    return;
                }

                var notification = new ClipCreationStartCamera
                {
                    clipId = response.clipId,
                    cameraClipName = clip.ClipName
                };

                // Marks the recording as coming from the camera before the start call. A failure
                // resets state through ResetStateAfterFailedRecording.
                CurrentRecordingClipIsFromCamera = true;
                LastCameraRecordingClipName = clip.ClipName;


                var actionResult = _loopRecorderSoap.ClipCreationStartCamera(notification);
                if (actionResult.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error starting camera clip with Id", actionResult.@base);
                    ResetStateAfterFailedRecording();
                    return;
                }

                var infoRequest = new ClipCreationClipInfo2
                {
                    clipId = CurrentRecordingClipId
                };
                var infoResponse = _loopRecorderSoap.ClipCreationClipInfo2(infoRequest);
                if (infoResponse.clipErrorCode != ClipError.ClipErrorNoError)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error getting camera clip info with Id", infoResponse.clipErrorCode, infoResponse.clipErrorMsg);
                    ResetStateAfterFailedRecording();
                    return;
                }

                Logger.Info($"Channel {Name} - Camera clip with Id " + CurrentRecordingClipId + " started with success!");

                // After a confirmed start, the clip Id is queued for a counter update and the
                // check-in actions built with the XML are saved against the new clip Id.
                _clipIdToBeUpdated = CurrentRecordingClipId;
                IsUpdateCounterTypesNeeded = true;

                AddCheckInAafActionsToDatabase(checkInActionTemplates, CurrentRecordingClipId);
                
                _isRecordingWildcard = false;
            }
            catch (Exception e)
            {
                // State is reset first, then the error is logged and shown on the UI thread
                // through Execute.OnUIThread, since this method may be called from another thread.
                ResetStateAfterFailedRecording();
                string errorMessage = $"Channel {Name} - Error while creating camera clip: " + e.Message;
                Logger.Error(errorMessage);
                Execute.OnUIThread(() => mResUILibrary.Helpers.MessageBoxHelper.ShowError(errorMessage));
            }
        }

        /// <summary>
        /// Opens the record-again dialog and, on confirmation, asks the service to record the clip
        /// again under the chosen name pattern. When clip naming is configured, the dialog is given
        /// a proposed name built from the pattern.
        /// </summary>
        public void RecordAgainClip(IClip clip)
        {

            MresTimecode unused;
            GetStartClipFramePosition(out unused);
            var recordAgainViewModel = (Channel.Clipnaming != null) ? new RecordAgainViewModel(clip, NamingHelper.GetHumanReadableClipName(GetClipnamingFilename()), true) : new RecordAgainViewModel(clip);
            var result = _windowManager.ShowDialog(recordAgainViewModel);
            
            // A null result means the dialog closed without a choice. Null and false both cancel.
            if(result == null || !result.Value)
            {
                return;
            }

            string clipNamePattern = recordAgainViewModel.SelectedClipName;
            // For names from clip naming the pattern is generated again here, instead of using the
            // dialog's selected name.
            if (recordAgainViewModel.ClipnameType == ClipnameType.FromClipnaming)
            {
                clipNamePattern = GetClipnamingFilename();
            }

            Logger.Info($"Channel {Name} - Record Clip Again with Id " + clip.Id + " with name: " + clipNamePattern);

            var clipName = NamingHelper.GetHumanReadableClipName(clipNamePattern);
            var response = _loopRecorderSoap.ClipCreationRecordAgainWithNamePattern(new ClipCreationRecordAgainWithNamePattern { clipId = clip.Id, clipName = clipName, clipNamePattern = clipNamePattern });

            if (response.@base.code != ResponseCode.ResponseCodeOk)
            {
                mResUILibrary.Helpers.MessageBoxHelper.ShowError($"Error while trying to record clip {clip.Name} again in channel {Name}: {response.@base.message}");
                Logger.Error($"Error while trying to record clip {clip.Name} again: {response.@base.message}");
                return;
            }

            // Only clip-naming names trigger a counter update, using the Id of the newly created
            // clip returned by the service.
            if (recordAgainViewModel.ClipnameType == ClipnameType.FromClipnaming)
            {
                _clipIdToBeUpdated = response.clipId;
                IsUpdateCounterTypesNeeded = true;
            }
        }

        /// <summary>
        /// Same confirm-then-background-thread flow as StopCameraClip, but it calls
        /// ExecuteForceStopRecording with the list's clip.
        /// </summary>
        public void StopRecordingFromClipList(IClip clip)
        {
            string message = "Do you want to force stop clip with name " + clip.Name + " in channel " + Name + " ?";
            MessageBoxResult result = mResUILibrary.Helpers.MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Warning, "Yes", "No", "Cancel");
            if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
            {
                return;
            }
            new System.Threading.Thread(() => {
                // Run on Background thread
                try
                {
                    ExecuteForceStopRecording(clip);
                }
                catch (Exception e)
                {
                    Logger.Error($"Channel {Name} - Error while force stopping clip: ", e);
                }
            }).Start();

        }

        /// <summary>
        /// Preconfigured chunking switches straight to Off. An active chunked recording goes
        /// through PromptStopChunkingOrRecording with the caller's stopRecording flag. Any other
        /// mode is left unchanged. Errors are logged and shown in a message box.
        /// </summary>
        public void DisableChunking(bool stopRecording)
        {
            try
            {
                if (ChunkingMode == ChunkingMode.Preconfigured)
                {
                    ChunkingMode = ChunkingMode.Off;
                }
                else if (IsRecordingInChunkingMode)
                {
                    PromptStopChunkingOrRecording(false, stopRecording);
                }
            }
            catch (Exception e)
            {
                string errorMessage = $"Channel {Name} - Error while toggling Chunking Mode:\n" + e.Message;
                Logger.Error(errorMessage);
                mResUILibrary.Helpers.MessageBoxHelper.ShowError(errorMessage);
            }
        }

        /// <summary>
        /// Off becomes Recording when a clip has already started, or On otherwise. On and Recording
        /// both become Off, and any other value is left as it is.
        /// </summary>
        public void ToggleCameraAutoRecMode()
        {
            try
            {
                Logger.Info($"Channel {Name} - Toggle Camera Auto Rec Mode");
                if (CameraAutoRecMode == CameraAutoRecMode.Off)
                {
                    // If we are in the middle of recording keep recording when we turn off auto rec mode
                    CameraAutoRecMode = IsRecording && !IsWaitingForClipToStart ? CameraAutoRecMode.Recording : CameraAutoRecMode.On;
                }
                else if (CameraAutoRecMode == CameraAutoRecMode.On || CameraAutoRecMode == CameraAutoRecMode.Recording)
                {
                    // Leaving auto-record mode by this path only changes the mode value; no stop
                    // request is sent here.
                    CameraAutoRecMode = CameraAutoRecMode.Off;
                }
            }
            catch (Exception e)
            {
                string errorMessage = $"Channel {Name} - Error while toggling Camera Auto Recording Mode:\n" + e.Message;
                Logger.Error(errorMessage);
                mResUILibrary.Helpers.MessageBoxHelper.ShowError(errorMessage);
            }

        }

        /// <summary>
        /// Cycles the chunking mode. Turning it on first requires a clip duration that is valid for
        /// chunking, and the user may be prompted for one. Preconfigured switches off directly, and
        /// an active chunked recording goes through the stop prompt.
        /// </summary>
        public void ToggleChunkingMode()
        {
            try
            {
                Logger.Info($"Channel {Name} - Toggle Chunking Mode");
                if (ChunkingMode == ChunkingMode.Off)
                {
                    if (IsClipDurationInvalidForChunking())
                    {
                        Logger.Info($"Channel {Name} - Prompt for Clip Duration for Duration");
                        // If the user declines the duration prompt, the method returns and
                        // chunking stays Off.
                        if (!PromptClipDurationForChunking())
                        {
                            return;
                        }
                    }

                    // If we are in the middle of recording keep recording when we turn of chunking mode
                    ChunkingMode = (IsRecording && !IsWaitingForClipToStart) ? ChunkingMode.ChunkingRecording : ChunkingMode.Preconfigured;
                }
                else if (ChunkingMode == ChunkingMode.Preconfigured)
                {
                    // These returns keep the later ChunkingRecording check from running after a
                    // switch-off or a prompt.
                    ChunkingMode = ChunkingMode.Off;
                    return;
                }
                else if (IsRecordingInChunkingMode)
                {
                    PromptStopChunkingOrRecording(true, true);
                    return;
                }

                // Reached after the Off branch, or when the mode is neither Off nor Preconfigured
                // and IsRecordingInChunkingMode is false. In either case, ChunkingRecording starts
                // a new chunk.
                if (ChunkingMode == ChunkingMode.ChunkingRecording)
                {
                    // From Chunking to Chunking recording we need to start new recording
                    StartNewChunkRecording();
                }

            }
            catch (Exception e)
            {
                string errorMessage = $"Channel {Name} - Error while toggling Chunking Mode:\n" + e.Message;
                Logger.Error(errorMessage);
                mResUILibrary.Helpers.MessageBoxHelper.ShowError(errorMessage);
            }

        }

        /// <summary>
        /// Delegates to the video player view model to stop its remote player.
        /// </summary>
        public void StopPlayerMonitor()
        {
            this.VideoPlayerViewModel.StopRemotePlayer();
        }

        public void ToggleDetails()
        {
            this.ShowDetails = !this.ShowDetails;
        }

        /// <summary>
        /// The calendar result is applied before the after-selection hook runs, so the hook sees
        /// the updated out timecode and its date. The in version below follows the same order.
        /// </summary>
        public void OpenCalendarForOutTimecode()
        {
            var newTimecode = OpenCalendarForTimecode(this.OutTimecode, this.OutTimecodesAvailable, TimecodeKind.OutTimecode);
            this.ApplyMresTimecodeToOutTimecode(newTimecode);
            AfterFrameSelectionForOutTimecode();
        }

        public void OpenCalendarForInTimecode()
        {
            var newTimecode = OpenCalendarForTimecode(this.InTimecode, this.InTimecodesAvailable, TimecodeKind.InTimecode);
            this.ApplyMresTimecodeToInTimecode(newTimecode);
            AfterFrameSelectionForInTimecode();
        }

        /// <summary>
        /// Loads a history range into in and out timecodes and starts recording. For the first
        /// range while IsEatingTail is set, the in timecode moves forward by StopSecondsThreshold
        /// times the frame rate in frames, capped at the range duration. Example: threshold 5 at 25
        /// fps gives 125 frames, and a 100-frame range moves the in by only 100.
        /// </summary>
        public void RecordTimecodeRange(TimecodeRange timecodeRange)
        {
            MresTimecode inTimecode = timecodeRange.InTimecode;
            MresTimecode outTimecode = timecodeRange.OutTimecode;
            if (timecodeRange.Number == 1 && this.IsEatingTail)
            {
                ulong datoTail = (ulong)(StopSecondsThreshold * timecodeRange.Duration.FrameRate);
                if (timecodeRange.Duration.AbsoluteFrameCount < datoTail)
                {
                    datoTail = timecodeRange.Duration.AbsoluteFrameCount;
                }
                MresTimecode newInTimecode = TimecodeHelper.GetNextTimecodeBy(timecodeRange.InTimecode, (long)datoTail);
                inTimecode = newInTimecode;
            }

            // In is applied before Out, so the in check runs against the previous out timecode and
            // may reset it. Out then replaces it, and the duration is recomputed once both are
            // set.
            this.ApplyMresTimecodeToInTimecode(inTimecode);
            this.ApplyMresTimecodeToOutTimecode(outTimecode);
            this.ClipDuration = GetDurationFromInAndOut();
            this.StartRecording();
        }
        #endregion

        #region Background Workers
        /// <summary>
        /// Runs when the history worker finishes. On error, the existing page list is kept, or set
        /// to an empty collection if none exists, and the error is logged. Otherwise the result
        /// list replaces it. Both paths recompute the recorded and total durations.
        /// </summary>
        private void OnUpdateTimecodeHistoryCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (TimecodeHistoryPageList == null)
                {
                    TimecodeHistoryPageList = new BindableCollection<TimecodeRange>();
                }
                Logger.Error($"Error requesting Timecode History in channel {Name} - {e.Error.Message}");
            }
            else
            {
                TimecodeHistoryPageList = new BindableCollection<TimecodeRange>(e.Result as List<TimecodeRange>);
            }

            UpdateRecordedAndTotalDuration();
        }

        /// <summary>
        /// Runs on the worker thread. It fetches one page of timecode breaks and converts each into
        /// a numbered TimecodeRange, then stores the totals and hands the list to the completion
        /// handler through e.Result.
        /// </summary>
        private void OnUpdateTimecodeHistoryDoWork(object sender, DoWorkEventArgs e)
        {
            var timecodeHistoryPageList = new List<TimecodeRange>();
            // The UI page number is 1-based while the service pageId is 0-based, hence the minus
            // one.
            var timecodeBreaksPage = this._loopRecorderSoap.GetTimecodeBreaksPage(new GetTimecodeBreaksPage()
            {
                pageId = this.TimecodeHistoryPageNumber - 1,
                pageSize = TimecodeHistoryPageSize
            });
            foreach (var timecodeBreak in timecodeBreaksPage.rangeArray)
            {
                // Number = items added so far + 1 + (page - 1) * pageSize. Example: page 3 with
                // size 20 numbers its first range 41. Breaks rejected by CreateTimecodeRange do
                // not use up a number.
                long clipIndex = timecodeHistoryPageList.Count + 1 + ((TimecodeHistoryPageNumber - 1) * TimecodeHistoryPageSize);
                TimecodeRange item;
                if(TimecodeHelper.CreateTimecodeRange(timecodeBreak, this.CurrentFrameInfo, (int)clipIndex, out item))
                {
                    timecodeHistoryPageList.Add(item);
                }
            }
            // The totals are set from the worker thread, before the completion handler runs.
            this.TimecodeHistoryTotalPages = timecodeBreaksPage.totalPages;
            this.TimecodeBreaksTotalCount = timecodeBreaksPage.totalTimecodeBreaks;
            e.Result = timecodeHistoryPageList;
        }
        #endregion Background Workers
    }
}
