/*
 * Keeps a clip's in timecode, out timecode and duration consistent. Once no field is being edited,
 * the validation methods derive the missing third value from the other two. While a clip records,
 * they send a new absolute stop frame to the loop recorder over SOAP, or ask the user whether to
 * stop when the new length is shorter than what is already recorded. The class also refreshes the
 * recorder status display, builds the clip-state filter, and fills ClipList from one SOAP info
 * query per selected clip id. It reacts when the current recording finishes, fails or runs, and
 * creates the SOAP client in _loopRecorderSoap, which is set to null when the address is invalid
 * or creation throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Animation;
using Caliburn.Micro;
using mResUILibrary.Controls;
using mResUILibrary.Helpers;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ElreRia.ViewModels.Player;
using Channel = ElreRia.Model.Channel;
using Settings = ElreRia.Properties.Settings;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, IChannelViewModel, IDisposable, IDataErrorInfo, IHandle<EntityAddedEvent<RecordProfile>>,
                                    IHandle<EntityUpdatedEvent<RecordProfile>>, IHandle<EntityDeletedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<Channel>>, IHandle<EntityAddedEvent<WildRecordNaming>>, IHandle<EntityUpdatedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<Clipnaming>>,
                                    IHandle<ClipNamingIsValidUpdatedEvent>, IHandle<EntityAddedEvent<Server>>, IHandle<EntityUpdatedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>, IHandle<MresPLayerMonitorOpenedEvent>
    {
        #region Methods

        /// <summary>
        /// Runs after the in timecode changes. The editing guard stops a half-typed value in any of
        /// the three fields from driving the others.
        /// </summary>
        private void ValidateInTimecode()
        {
            if (IsClipDurationEditing || IsOutTimecodeEditing || IsInTimecodeEditing)
            {
                return;
            }

            if (!IsInTimecodeValid)
            {
                // A default in timecode means the pair has been cleared, so the out timecode is
                // reset to the default for the current frame info.
                if (InTimecode.IsDefault)
                {
                    // One cannot be valid without the other
                    OutTimecode = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
                }

                // Forgets the previously asked in value and its date, and hides the calendar, so
                // no date stays attached to an invalid in timecode.
                _lastAskedInTimecode = null;

                CanShowCalendarForInTimecode = false;
                InTimecodeDate = null;

                return;
            }

            // In chunking mode the in timecode is accepted as is, with no frame selection and no
            // derived out or duration.
            if (IsRecordingInChunkingMode)
            {
                return;
            }

            // Frame selection runs first so that AfterFrameSelectionForInTimecode sees the in
            // timecode as resolved; it checks validity again because selection may leave it
            // invalid.
            SelectFramePositionForInTimecode();
            AfterFrameSelectionForInTimecode();
        }

        private void AfterFrameSelectionForInTimecode()
        {
            if (!IsInTimecodeValid)
            {
                return;
            }

            // A valid out takes priority, and the duration is recomputed from in and out. The out
            // is derived from in and duration only when the out is invalid and the duration is
            // valid. With neither valid, nothing changes.
            if (IsOutTimecodeValid)
            {
                ClipDuration = GetDurationFromInAndOut();
            }
            else if (IsClipDurationValid)
            {
                OutTimecode = GetOutTimecodeFromInAndDuration();
            }
        }

        /// <summary>
        /// Runs after the duration changes, with the same editing guard as the in and out
        /// validators.
        /// </summary>
        private void ValidateClipDuration()
        {
            if (IsClipDurationEditing || IsOutTimecodeEditing || IsInTimecodeEditing)
            {
                return;
            }

            if (!IsClipDurationValid)
            {
                // A duration cleared to default while in and out are both valid makes the out
                // meaningless, so it is reset. A recording clip also has its stop criterion reset
                // through DiscardPreviousDurationForCurrentRecordingClip.
                if (ClipDuration.IsDefault && IsInTimecodeValid && IsOutTimecodeValid)
                {
                    // At that time, the duration of the clip belows to 0 frames.
                    OutTimecode = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);

                    if (IsRecording)
                    {
                        DiscardPreviousDurationForCurrentRecordingClip();
                    }
                }

                return;
            }

            // When all three values are already valid, a duration change derives nothing; only a
            // missing field is ever filled in.
            if (IsOutTimecodeValid && IsInTimecodeValid && IsClipDurationValid)
            {
                return;
            }

            if (IsRecordingInChunkingMode)
            {
                return;
            }

            if (IsRecording)
            {
                // Shortening below what is already recorded needs confirmation. For example, with
                // 500 frames recorded and a new duration of 300 frames, the prompt appears.
                // Answering "No" or "Cancel" restores the configured duration and returns here
                // without touching the out timecode.
                if (CurrentRecordingClipDuration != null &&
                    ClipDuration.AbsoluteFrameCount < CurrentRecordingClipDuration.AbsoluteFrameCount &&
                    !PromptToStopRecordingWhenDurationIsInferior())
                {
                    return;
                }

                if (IsInTimecodeValid)
                {
                    UpdateOutTimecodeFromDurationWhenClipIsRecording();
                }
                else
                {
                    // Without a valid in timecode the out cannot be computed yet, so this flag
                    // marks the update as pending until an in timecode arrives.
                    // CheckCurrentRecordingHasStopped clears the flag when the clip ends.
                    _updateOutTimecodeFromDurationAfterReceivingInTimecode = true;
                }
            }
            else
            {
                // When not recording, the in timecode takes priority: out is derived from in and
                // duration. Otherwise in is derived from out and duration. With neither valid, the
                // duration simply stays.
                if (IsInTimecodeValid)
                {
                    OutTimecode = GetOutTimecodeFromInAndDuration();
                }
                else if (IsOutTimecodeValid)
                {
                    InTimecode = GetInTimecodeFromOutAndDuration();
                }
            }
        }

        private void UpdateOutTimecodeFromDurationWhenClipIsRecording()
        {
            // The out must be assigned before sending, because
            // SendNewStopCriteriaForCurrentRecordingClip reads the stop frame from
            // OutTimecode.FramePosition.
            OutTimecode = GetOutTimecodeFromInAndDuration();
            SendNewStopCriteriaForCurrentRecordingClip();
        }

        /// <summary>
        /// Shows a three-button box and returns true only for the "Stop Clip" (Yes) answer. Any
        /// other result, including Cancel or closing the box, rolls ClipDuration back to the
        /// recording's configured duration and returns false.
        /// </summary>
        private bool PromptToStopRecordingWhenDurationIsInferior()
        {
            string message = string.Format("Duration {0} is less than current Clip duration {1}.\n\nDo you want to stop clip {2} in channel {3}?",
                                           ClipDuration.Text, CurrentRecordingClipDuration.Text, CurrentRecordingClipName, Channel.Name);

            const string stopButtonText = "Stop Clip";
            const string continueButtonText = "No";
            const string cancelButtonText = "Cancel";

            MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Exclamation,
                                                                       stopButtonText, continueButtonText, cancelButtonText);

            switch (result)
            {
                case MessageBoxResult.Yes:
                    return true;
                default:
                    // && binds tighter than ||, so the default timecode is used when there is no
                    // configured duration, or when it is valid with zero frames. An invalid
                    // configured duration takes the else branch.
                    if (CurrentRecordingConfiguredDuration == null ||
                        CurrentRecordingConfiguredDuration.valid && CurrentRecordingConfiguredDuration.frameCount == 0)
                    {
                        ClipDuration = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
                    }
                    else
                    {
                        // The configured duration keeps its frame rate, frame count and drop-frame
                        // flag; the rate is cast to ushort for MresTimecode.
                        ClipDuration = new MresTimecode((ushort) CurrentRecordingConfiguredDuration.frameRate,
                                                        CurrentRecordingConfiguredDuration.frameCount,
                                                        CurrentRecordingConfiguredDuration.dropFrame);
                    }

                    return false;
            }
        }

        /// <summary>
        /// Replaces the current clip's stop criterion with a relative one, logging the clip id
        /// first. Nothing is sent in chunking mode.
        /// </summary>
        private void DiscardPreviousDurationForCurrentRecordingClip()
        {
            if (IsRecordingInChunkingMode)
            {
                return;
            }

            Logger.Info(string.Format("Channel {0} - Discarding/Reset Previous Clip Id {1}", Name,
                                      CurrentRecordingClipId));

            Criteria criteria;

            // With the setting on, the stop point becomes a relative timecode of
            // ChunkingDurationInFrames frames; otherwise it becomes a relative frame of 0.
            if (Settings.Default.UseTimecodeAsChunkingStopCriteria)
            {
                criteria = new CriteriaTimecodeRelative {frame = (ulong) ChunkingDurationInFrames};
            }
            else
            {
                criteria = new CriteriaFrameRelative {frame = 0};
            }

            // The stop request needs a clip id, so with an empty id the reset is only logged.
            if (!string.IsNullOrEmpty(CurrentRecordingClipId))
            {
                var clipCreationStop = new ClipCreationStop
                                           {
                                               stopCriteria = criteria,
                                               clipId = CurrentRecordingClipId
                                           };

                _loopRecorderSoap.ClipCreationStop(clipCreationStop);
            }
            else
            {
                Logger.Info("Ignoring DiscardPreviousDurationForCurrentRecordingClip for empty current recording clip id");
            }
        }

        /// <summary>
        /// Sends an absolute stop frame equal to the out timecode's frame position. Nothing is sent
        /// in chunking mode, without a current clip id, or while _currentRecordingCameraClip is
        /// set.
        /// </summary>
        private void SendNewStopCriteriaForCurrentRecordingClip()
        {
            if (IsRecordingInChunkingMode)
            {
                return;
            }

            if (string.IsNullOrEmpty(CurrentRecordingClipId) || _currentRecordingCameraClip != null)
            {
                return;
            }

            CriteriaFrameAbsolute criteria = new CriteriaFrameAbsolute {frame = OutTimecode.FramePosition};

            Logger.Info(string.Format("Channel {0} - New Stop Criteria (frame position) {1} for Clip Id {2}", Name,
                                      OutTimecode.FramePosition, CurrentRecordingClipId));

            var clipCreationStop = new ClipCreationStop
                                       {
                                           stopCriteria = criteria,
                                           clipId = CurrentRecordingClipId
                                       };

            _loopRecorderSoap.ClipCreationStop(clipCreationStop);
        }

        /// <summary>
        /// Runs after the out timecode changes, mirroring ValidateInTimecode.
        /// </summary>
        private void ValidateOutTimecode()
        {
            if (IsClipDurationEditing || IsOutTimecodeEditing || IsInTimecodeEditing)
            {
                return;
            }

            if (!IsOutTimecodeValid)
            {
                // A default out with a valid duration leaves the duration without meaning, so it
                // is reset to default, and a recording clip gets its stop criterion reset.
                if (OutTimecode.IsDefault && IsClipDurationValid)
                {
                    // At that time, the duration of the clip belows to 0 frames.
                    ClipDuration = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);

                    if (IsRecording)
                    {
                        DiscardPreviousDurationForCurrentRecordingClip();
                    }
                }

                // Forgets the last asked out value and its date, and hides the out calendar, while
                // the out timecode is invalid.
                _lastAskedOutTimecode = null;

                CanShowCalendarForOutTimecode = false;
                OutTimecodeDate = null;

                return;
            }

            if (IsRecordingInChunkingMode)
            {
                return;
            }

            // The frame position is resolved before the dependent values are derived from the out
            // timecode.
            SelectFramePositionForOutTimecode();
            AfterFrameSelectionForOutTimecode();
        }

        private void AfterFrameSelectionForOutTimecode()
        {
            // With all three values valid there is nothing to derive.
            if (IsOutTimecodeValid && IsInTimecodeValid && IsClipDurationValid)
            {
                return;
            }

            // If out, duration and in timecodes are default, we cannot compute out timecode and we should not refresh UI.
            if (OutTimecode.IsDefault)
            {
                return;
            }

            // While recording, the duration always follows in and out, and the new out becomes the
            // clip's stop frame. When the new length is shorter than what is already recorded, the
            // stop frame is sent only if the user picks "Stop Clip". Otherwise the prompt rolls
            // back ClipDuration while OutTimecode keeps its new value.
            if (IsRecording)
            {
                ClipDuration = GetDurationFromInAndOut();

                if (CurrentRecordingClipDuration != null &&
                    ClipDuration.AbsoluteFrameCount < CurrentRecordingClipDuration.AbsoluteFrameCount)
                {
                    bool choice = PromptToStopRecordingWhenDurationIsInferior();
                    if (choice)
                    {
                        SendNewStopCriteriaForCurrentRecordingClip();
                    }
                }
                else
                {
                    SendNewStopCriteriaForCurrentRecordingClip();
                }
            }
            else
            {
                // When not recording, a valid in gives the duration; otherwise a valid duration
                // gives the in.
                if (IsInTimecodeValid)
                {
                    ClipDuration = GetDurationFromInAndOut();
                }
                else if (IsClipDurationValid)
                {
                    InTimecode = GetInTimecodeFromOutAndDuration();
                }
            }
        }

        #endregion

        /// <summary>
        /// Re-fits out, duration and in, in that order, to lastFrameInfo through TimecodeHelper,
        /// assigning each result back through its property.
        /// </summary>
        private void FixAllTimecodesToMatchCurrentTimecode(FrameInfo lastFrameInfo)
        {
            OutTimecode = TimecodeHelper.FixTimecodeToMatchCurrentTimecode(lastFrameInfo, OutTimecode);
            ClipDuration = TimecodeHelper.FixTimecodeToMatchCurrentTimecode(lastFrameInfo, ClipDuration);
            InTimecode = TimecodeHelper.FixTimecodeToMatchCurrentTimecode(lastFrameInfo, InTimecode);
        }

        private void ApplyDefaultTimecodeValues()
        {
            // Note that we cannot set the values of each timecode with an initial value from SOAP. We have to use a default one.
            // Otherwise we could have values greater than setOutTimeCode in Migrac.
            InTimecode = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
            // All three timecodes are built from the same CurrentFrameInfo, so they share one
            // frame rate and drop-frame setting.
            OutTimecode = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
            ClipDuration = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
        }

        private void UpdateRecorderState()
        {
            // The brush and text are queued to the UI thread, so they may change after the
            // notifications below, which are raised immediately on the calling thread.
            Execute.BeginOnUIThread(() =>
                                        {
                                            RecorderStateColor = RecorderStateHelper.ConvertStateToSolidColorBrush(RecorderState, IsRecording);
                                            FriendlyRecorderState = RecorderStateHelper.GetCoreStateString(RecorderState, IsRecording, IsWaitingForClipToStart);
                                            // The exact string "Error" is shown as "Error:"; any
                                            // other state string is kept unchanged.
                                            if (FriendlyRecorderState == "Error")
                                            {
                                                FriendlyRecorderState = "Error:";
                                            }
                                        });

            // Raised so that bindings re-read these properties after the recorder state changes.
            NotifyOfPropertyChange(()=>CanRecordCameraClip);
            NotifyOfPropertyChange(()=>CanStopCameraClip);
            NotifyOfPropertyChange(() => CanAutoRecordCameraClip);
            NotifyOfPropertyChange(() => IsAutoRecOff);
            NotifyOfPropertyChange(() => IsAutoRecEnabled);
        }

        /// <summary>
        /// Builds the _clipStates filter from the four state flags. For example, with Running and
        /// Starting set, the filter is [Running, Starting].
        /// </summary>
        private void UpdateClipStates()
        {
            var states = new List<ClipState>();
            if (FailedState)
            {
                states.Add(ClipState.ClipStateFailed);
            }

            if (FinishedState)
            {
                states.Add(ClipState.ClipStateFinished);
            }

            if (RunningState)
            {
                states.Add(ClipState.ClipStateRunning);
            }
            
            if (StartingState)
            {
                states.Add(ClipState.ClipStateStarting);
            }
            
            // Never allow EMPTY values for clip states parameter of GetClipInfoList.
            if (!states.Any())
            {
                states.Add(ClipState.ClipStateFailed);
                states.Add(ClipState.ClipStateAborted);
                states.Add(ClipState.ClipStateFinished);
                states.Add(ClipState.ClipStateRunning);
                states.Add(ClipState.ClipStateStarting);
            }

            _clipStates = states.ToArray();
            
            // Reset page number on every clip state changed, so that client will see the new states.
            // See MREC-898
            if (_clipStates.Any())
            {
                // Paging restarts at page 1 whenever the filter is rebuilt.
                ClipListPageNumber = 1;
            }
        }

        /// <summary>
        /// Guarded by _disposed, so a second call does nothing. The handler, _runningThread, the
        /// owned services and the event subscription are released only when called with disposing
        /// set to true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (RecordProfile != null)
                {
                    Channel.RecordProfile.PropertyChanged -= OnRecordProfilePropertyChanged;
                }

                _runningThread = false;

                if (ChannelCriticalErrorsService != null)
                    ChannelCriticalErrorsService.Dispose();

                if (_videoPlayerViewModel != null)
                    _videoPlayerViewModel.Dispose();

                // Unsubscribing stops the event aggregator from delivering events to this view
                // model after disposal.
                EventAggregator.Unsubscribe(this);
            }

            _disposed = true;
        }

        private void GetCameraClipInfoList(bool resetCameraClipList)
        {
            if (resetCameraClipList)
            {
                CameraClipList.Clear();
            }
        }

        /// <summary>
        /// With resetClipList false, clips whose ids are no longer in _selectedClipIds are removed,
        /// and the rest are kept for in-place updates.
        /// </summary>
        private void GetClipInfoList(bool resetClipList)
        {
            if (resetClipList)
            {
                ClipList.Clear();
            }
            else
            {
                // Remove "obsolete" clips from list
                ClipList.Remove(x => !_selectedClipIds.Contains(x.Id));
            }

            foreach (string clipId in _selectedClipIds)
            {
                // Each queued lambda captures its own copy of the id rather than the loop
                // variable.
                string id = clipId; // Closure trick
                // Each GetClipInfo call is queued to the UI thread. The sort and renumbering below
                // run on the current list contents, before the queued queries add or update clips.
                Execute.BeginOnUIThread(() => GetClipInfo(id, resetClipList));
            }

            if (!resetClipList)
            {
                // Assigns a new collection sorted newest first by DateCreated instead of sorting
                // in place.
                ClipList = new BindableCollection<IClip>(ClipList.OrderByDescending(x => x.DateCreated));

                for (int i = 0; i < ClipList.Count; i++)
                {
                    IClip clip = ClipList[i];
                    // Numbers continue across pages. For example, on page 3 with a page size of
                    // 20, the first clip gets "41".
                    long index = i + 1 + (ClipListPageNumber - 1) * ClipListPageSize;
                    clip.Number = index.ToString();
                }
            }
        }

        /// <summary>
        /// A null response or a non-zero base code is ignored entirely. Otherwise the state is
        /// recorded, and only Finished, Failed or an error-free Running state trigger further
        /// changes.
        /// </summary>
        private void CheckCurrentRecordingHasStopped(ClipCreationClipInfoResponse2 currentClipResponse)
        {
            if (currentClipResponse == null || currentClipResponse.@base.code != 0 )
                return;

            CurrentRecordingClipState = currentClipResponse.state;

            if (currentClipResponse.state == ClipState.ClipStateFinished || currentClipResponse.state == ClipState.ClipStateFailed)
            {
                // A failed clip in chunking mode switches chunking off and shows the error
                // asynchronously through the dispatcher.
                if (IsRecordingInChunkingMode && currentClipResponse.state == ClipState.ClipStateFailed)
                {
                    ChunkingMode = ChunkingMode.Off;

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                        MessageBoxHelper.ShowError(string.Format("Channel {0}\'s clip failed.\n\nChunking has stopped.", Name))));
                }

                // The recorder is restored first, then every recording flag and the pending
                // out-from-duration request are cleared.
                RestoreRecorderToRunningState();

                IsRecording = false;
                IsWaitingForClipToStart = false;
                IsStartSeamlessRecordingPressed = false;
                IsStopRecordingPressed = false;

                _updateOutTimecodeFromDurationAfterReceivingInTimecode = false;
            }
            else if (currentClipResponse.clipErrorCode == 0 && currentClipResponse.state == ClipState.ClipStateRunning)
            {
                IsWaitingForClipToStart = false;
                // The running duration is the number of processed frames at the initial frame's
                // rate and drop-frame setting.
                CurrentRecordingClipDuration = new MresTimecode((ushort) currentClipResponse.initialFrame.timecode.frameRate,
                                                                (long) currentClipResponse.processedFrames,
                                                                currentClipResponse.initialFrame.timecode.dropFrame);

                // An open stop-condition window gets its message refreshed with the new duration.
                if (_stopClipConditionWindow != null)
                {
                    UpdateStopConditionPromptMessage();
                }
            }
        }

        /// <summary>
        /// Queries one clip and turns the response into a Clip, added to ClipList or copied into
        /// the entry already there. Any exception is logged as a warning, so one failing query
        /// leaves the other queued queries unaffected.
        /// </summary>
        private void GetClipInfo(string clipId, bool resetClipList)
        {
            try
            {
                var clipInfoRequest = new ClipCreationClipInfo2 {clipId = clipId};

                ClipCreationClipInfoResponse2 clipInfoResponse = _loopRecorderSoap.ClipCreationClipInfo2(clipInfoRequest);

                if (clipInfoResponse.@base.code == 0)
                {
                    var clip = new Clip {Id = clipId};

                    // Timecode-based fields are filled only when the initial frame carries a valid
                    // timecode; otherwise they stay unset.
                    if (clipInfoResponse.initialFrame.timecode.valid)
                    {
                        // Notes:
                        //  - INITIAL = StartTimecode = InTimecode
                        //  - TIMETOHEAD = DistanceToHead
                        //
                        // REMARK: StartTimecode is equal to Intimecode

                        clip.StartTimecode = clipInfoResponse.initialFrame.timecode.ToFriendlyString();

                        clip.Duration = new MresTimecode((ushort) clipInfoResponse.initialFrame.timecode.frameRate,
                                                         (long) clipInfoResponse.processedFrames,
                                                         clipInfoResponse.initialFrame.timecode.dropFrame).Text; 

                        clip.IsCameraClip = !string.IsNullOrEmpty(clipInfoResponse.cameraClipName);

                        // Math.Abs shows a negative distance to head as a positive time.
                        clip.TimeToHead =
                            new MresTimecode((ushort) clipInfoResponse.initialFrame.timecode.frameRate,
                                             Math.Abs(clipInfoResponse.distanceToHead),
                                             clipInfoResponse.initialFrame.timecode.dropFrame).ToFriendlyString();

                        // Only finished clips get a computed out timecode; every other state shows
                        // the default timecode.
                        clip.OutTimecode = clipInfoResponse.state == ClipState.ClipStateFinished ? GetOutTimecodeFromFinishedClip(clipInfoResponse).Text : TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo).Text;
                    }

                    clip.DateCreated = DateTimeHelper.ConvertToLocalDateTime(clipInfoResponse.unixtimestamp);
                    clip.Name = clipInfoResponse.name;
                    clip.State = clipInfoResponse.state.ToFriendlyString();
                    clip.CanStopClip = clipInfoResponse.state == ClipState.ClipStateStarting ||
                                       clipInfoResponse.state == ClipState.ClipStateRunning;

                    clip.CanOpenClipDetails = clipInfoResponse.clipsdetailsavailable;
                    clip.HasWarnings = clipInfoResponse.warnings.Length > 0;
                    clip.Warnings = new List<string>(clipInfoResponse.warnings);
                    clip.CanRecordAgainClip = GetCanRecordAgainClip(clipInfoResponse);

                    clip.ErrorMessage = clipInfoResponse.clipErrorMsg;
                    double processingSpeed = RoundClipProcessingSpeed(clipInfoResponse);

                    // Produces text such as "1200 (1.50 x)" from the distance and the speed
                    // rounded to two decimals.
                    clip.FramesToHead = clipInfoResponse.distanceToHead + " (" + processingSpeed.ToString("0.00") + " x)";

                    // The speed of the clip being recorded is also exposed through
                    // CurrentRecordingSpeed.
                    if (clipId == CurrentRecordingClipId)
                    {
                        CurrentRecordingSpeed = processingSpeed;
                    }

                    if (resetClipList)
                    {
                        // Numbered from the current count. For example, on page 2 with a page size
                        // of 25 and 3 clips already listed, the clip gets "29".
                        clip.Number = (ClipList.Count + 1 + (ClipListPageNumber - 1) * ClipListPageSize).ToString();
                        ClipList.Add(clip);
                    }
                    else
                    {
                        IClip existingClip = ClipList.FirstOrDefault(x => x.Id == clip.Id);
                    
                        if(existingClip == null)
                        {
                            ClipList.Add(clip);
                        }
                        else
                        {
                            // Updating the existing object in place keeps its bindings. Its Id,
                            // DateCreated and Number keep their earlier values.
                            existingClip.Name = clip.Name;
                            existingClip.Duration = clip.Duration;
                            existingClip.OutTimecode = clip.OutTimecode;
                            existingClip.ErrorMessage = clip.ErrorMessage;
                            existingClip.FramesToHead = clip.FramesToHead;
                            existingClip.TimeToHead = clip.TimeToHead;
                            existingClip.StartTimecode = clip.StartTimecode;
                            existingClip.State = clip.State;
                            existingClip.CanStopClip = clip.CanStopClip;
                            existingClip.CanOpenClipDetails = clip.CanOpenClipDetails;
                            existingClip.HasWarnings = clip.HasWarnings;
                            existingClip.Warnings = clip.Warnings;
                            existingClip.CanRecordAgainClip = clip.CanRecordAgainClip;
                            existingClip.IsCameraClip = clip.IsCameraClip;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(string.Format("Channel {0} - Error while updating clip details: {1}", Name, ex.Message));
            }
        }

        /// <summary>
        /// The out frame count is the initial frame count plus the processed frames. For example,
        /// 90000 + 250 gives 90250 frames, with the same rate and drop-frame flag.
        /// </summary>
        private static MresTimecode GetOutTimecodeFromFinishedClip(ClipCreationClipInfoResponse2 clipInfoResponse)
        {
            var outTimecode = new MresTimecode((ushort) (clipInfoResponse.initialFrame.timecode.frameRate),
                                               (clipInfoResponse.initialFrame.timecode.frameCount +
                                                Convert.ToInt64(clipInfoResponse.processedFrames)),
                                               clipInfoResponse.initialFrame.timecode.dropFrame);

            return outTimecode;
        }

        /// <summary>
        /// True only for a finished or failed clip, with no SOAP error and no clip currently
        /// recording.
        /// </summary>
        private bool GetCanRecordAgainClip(ClipCreationClipInfoResponse2 clipInfoResponse)
        {
            return (clipInfoResponse.state == ClipState.ClipStateFinished ||
                    clipInfoResponse.state == ClipState.ClipStateFailed) &&
                   !IsSoapCommunicationWithError &&
                   // This is to prevent any attempt of recording again while current clip is being recorded.
                   string.IsNullOrEmpty(CurrentRecordingClipId);
        }

        private void SetupLoopRecorderSoapClient()
        {
            // An invalid IPv4 address leaves no client at all.
            if (!IsIpv4ServerAddressValid())
            {
                _loopRecorderSoap = null;
                return;
            }

            try
            {
                _loopRecorderSoap = new LoopRecorderSOAPPortTypeClient("LoopRecorderSOAP", SoapAddress);
                
                // One setting drives the send, open and close timeouts. For example, 10 gives 10
                // seconds each; the receive timeout is not set here.
                int timeout = Settings.Default.SOAPTimeoutInSeconds;
                _loopRecorderSoap.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(timeout);
                _loopRecorderSoap.Endpoint.Binding.OpenTimeout = TimeSpan.FromSeconds(timeout);
                _loopRecorderSoap.Endpoint.Binding.CloseTimeout = TimeSpan.FromSeconds(timeout);

                // The errors service and the player's client are pointed at the same address only
                // after the recorder client is built.
                ChannelCriticalErrorsService.UpdateSoapClient("LoopRecorderSOAP", SoapAddress, Channel);
                VideoPlayerViewModel.ConnectToMresPlayerSoapClient();
            }
            catch (Exception)
            {
                // Any failure while creating the client leaves it null and reports a SOAP
                // communication error.
                _loopRecorderSoap = null;
                RecorderHasSoapCommunicationErrors();
            }
        }
    }
}
