/*
 * Drives one channel's side of a loop recorder reached over SOAP. It stops clips, builds start and
 * stop criteria for new clips, polls the clip being recorded and fills the paged clip, camera clip
 * and log history lists. GetClipInfoForCurrentRecording is the polling path. It first adopts a
 * running or starting clip when none is tracked, then reads that clip's info into name, speed,
 * warnings, file count, counters and the In/Out/duration timecodes, and finally hands the response
 * to CheckCurrentRecordingHasStopped. CurrentRecordingClipId, InTimecode, OutTimecode and
 * ClipDuration are shared by most methods here. Several updates are queued to the UI thread
 * through Caliburn's Execute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;

using Caliburn.Micro;
using Microsoft.WindowsAPICodePack.Dialogs;
using log4net;
using log4net.Config;
using mResUILibrary.Helpers;
using AutoMapper;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Properties;
using ElreRia.Services;

using Timer = System.Timers.Timer;
using Window = System.Windows.Window;
using System.Runtime.Remoting.Messaging;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, IChannelViewModel, IDisposable, IDataErrorInfo,
        IHandle<EntityAddedEvent<RecordProfile>>,
        IHandle<EntityUpdatedEvent<RecordProfile>>,
        IHandle<EntityDeletedEvent<RecordProfile>>,
        IHandle<EntityUpdatedEvent<Channel>>,
        IHandle<EntityAddedEvent<WildRecordNaming>>,
        IHandle<EntityUpdatedEvent<WildRecordNaming>>,
        IHandle<EntityDeletedEvent<WildRecordNaming>>,
        IHandle<EntityDeletedEvent<Clipnaming>>,
        IHandle<ClipNamingIsValidUpdatedEvent>,
        IHandle<EntityAddedEvent<Server>>,
        IHandle<EntityUpdatedEvent<Server>>,
        IHandle<EntityDeletedEvent<Server>>,
        IHandle<MresPLayerMonitorOpenedEvent>
    {
        /// <summary>
        /// Sends a force-stop for any clip passed in, current or not. Unlike ExecuteStopRecording
        /// it leaves the chunking mode alone.
        /// </summary>
        private void ExecuteForceStopRecording(IClip clip)
        {
            Logger.Info($"Channel {Name} - Force Stop Clip Id {clip.Id}");

            var stopClip = new ClipCreationStop
            {
                stopCriteria = new CriteriaForceStop(),
                clipId = clip.Id,
            };

            _loopRecorderSoap.ClipCreationStop(stopClip);

            // Only stopping the tracked clip resets the recording buttons and the wildcard flag,
            // so force-stopping another clip from the list leaves the current recording's UI state
            // intact.
            if (CurrentRecordingClipId == clip.Id)
            {
                this.IsStopRecordingPressed = true;
                this.IsStartSeamlessRecordingPressed = true;
                _isRecordingWildcard = false;
            }
        }

        /// <summary>
        /// Runs on a thread of its own, so a failed recorder call is logged here instead of
        /// ending the program.
        /// </summary>
        private void ExecuteStopRecordingOfCurrentClip(Criteria stoppingCriteria)
        {
            try
            {
                // The clip id is read when this runs. If no clip is tracked, ExecuteStopRecording
                // still resets chunking mode and the pressed flags but sends nothing.
                ExecuteStopRecording(stoppingCriteria, CurrentRecordingClipId);
            }
            catch (Exception e)
            {
                Logger.Error($"Channel {Name} - Error while stopping recording: ", e);
            }
        }

        private void ExecuteStopRecording(Criteria stoppingCriteria, string clipId)
        {
            // Chunking mode and the pressed flags are reset before the id check, so they change
            // even when clipId is null or whitespace.
            ChunkingModeToPreconfigured();
            IsStopRecordingPressed = true;
            IsStartSeamlessRecordingPressed = true;

            if (!string.IsNullOrWhiteSpace(clipId))
            {
                Logger.Info($"Channel {Name} - Stop Clip Id {clipId}");

                var stopClip = new ClipCreationStop()
                {
                    stopCriteria = stoppingCriteria,
                    clipId = clipId
                };

                // An exception from this call skips the line below, so _isRecordingWildcard stays
                // as it was; ExecuteStopRecordingOfCurrentClip catches and logs such exceptions.
                _loopRecorderSoap.ClipCreationStop(stopClip);

                _isRecordingWildcard = false;
            }
        }

        /// <summary>
        /// Undoes the Preconfigured-to-ChunkingRecording switch that
        /// TryToGetANewRecordingFromClipList makes when it adopts a clip. Outside chunking
        /// recording the mode is left untouched.
        /// </summary>
        private void ChunkingModeToPreconfigured()
        {
            if (IsRecordingInChunkingMode)
            {
                ChunkingMode = ChunkingMode.Preconfigured;
            }
        }

        /// <summary>
        /// Returns null on any non-OK response code, so callers must handle null. With ignoreErrors
        /// false it also shows the recorder's message in an error box; with true the failure is
        /// silent. On success the details XML is parsed together with the supplied clip name.
        /// </summary>
        private IClipDetails GetClipDetails(string clipId, string clipName, bool ignoreErrors)
        {
            var response =
                _loopRecorderSoap.ClipCreationClipDetails(new ClipCreationClipDetails
                {
                    clipId = clipId
                });

            if (response.@base.code != ResponseCode.ResponseCodeOk)
            {
                if (!ignoreErrors)
                {
                    MessageBoxHelper.ShowError(string.Format("Error requesting clip details: {0}", response.@base.message));
                }

                return null;
            }

            return ClipCreationHelper.ParseClipDetailsXml(response.clipDetails, clipName);
        }

        private bool PromptClipDurationForChunking()
        {
            var clipDurationInput = new ClipDurationInputViewModel(CurrentFrameInfo, this, true);
            var result = _windowManager.ShowDialog(clipDurationInput);

            // ShowDialog returns a nullable bool, so both Cancel (false) and closing the window
            // (null) end here and leave ClipDuration unchanged.
            if (result != true)
            {
                return false;
            }

            ClipDuration = clipDurationInput.Duration;

            Logger.Info($"Channel {Name} - Chunking Duration value from prompt is {ClipDuration.Text} (frames: {ClipDuration.AbsoluteFrameCount})");

            return true;
        }

        /// <summary>
        /// Puts the channel into its error state after a SOAP failure. Clearing ShowDetails also
        /// makes UpdateCameraList, UpdateLogHistory and UpdateClipList return early until the panel
        /// is shown again.
        /// </summary>
        private void RecorderHasSoapCommunicationErrors()
        {
            IsSoapCommunicationWithError = true;
            ClipHasWarnings = false;
            ShowDetails = false;
            RecorderState = nsCoreState.CoreStateError;
            ChannelCriticalErrorsService.RecorderHasSoapCommunicationErrors();
        }

        /// <summary>
        /// Clears both the valid and the invalid flag, so neither state is shown until validation
        /// runs again. Resetting Changed means ValidateInput will not raise
        /// RecordProfileSettingsChanged until the profile is changed once more.
        /// </summary>
        public void RequestValidationForRecordProfileChange()
        {
            _markedForValidation = true;
            IsValidProfile = false;
            IsInvalidProfile = false;
            if (RecordProfile != null)
            {
                RecordProfile.Changed = false;
            }
        }

        /// <summary>
        /// Validation for IDataErrorInfo: only the "RecordProfile" column is checked, and an empty
        /// string means valid. Later checks overwrite earlier ones, so Clip Naming problems win.
        /// For example, with no profile selected and no Clip Naming set, the Clip Naming message is
        /// returned.
        /// </summary>
        private string ValidateInput(string columnName)
        {
            var retorno = string.Empty;

            if (columnName == "RecordProfile")
            {
                if (RecordProfile == null)
                    retorno = "Please select a valid Recording Profile";

                if (RecordProfile != null && !RecordProfile.IsValid)
                    retorno = "Record Profile is not valid";

                if (Channel.Clipnaming == null)
                    retorno = "Please select a Clip Naming for this Channel in Settings";
                else if (!Channel.Clipnaming.IsValid)
                    retorno = "Clip Naming selected for this Channel is not valid";

                if (RecordProfile != null && RecordProfile.Changed)
                {
                    // Raised as a side effect of validation, so bindings to
                    // RecordProfileSettingsChanged refresh whenever the profile has pending
                    // changes.
                    NotifyOfPropertyChange(() => RecordProfileSettingsChanged);
                }
            }

            return retorno;
        }

        private void RestoreRecorderToRunningState()
        {
            // Queued without waiting, so the fields are cleared some time after this method
            // returns. Once CurrentRecordingClipId is null, the next poll's
            // TryToGetANewRecordingFromClipList may adopt another clip.
            Execute.BeginOnUIThread(() =>
            {
                CurrentRecordingClipId = null;
                CurrentRecordingClipName = null;
                _currentRecordingCameraClip = null;
                CurrentRecordingClipIsFromCamera = false;

                // The last camera clip name is cleared only while auto-recording is On, not while
                // it is Recording.
                if (CameraAutoRecMode == CameraAutoRecMode.On)
                    LastCameraRecordingClipName = "";

                CurrentRecordingSpeed = 0;
                CurrentRecordingClipDuration = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
                CurrentRecordingConfiguredDuration = null;
                ApplyDefaultTimecodeValues();
            });
        }

        /// <summary>
        /// The start is always an absolute frame. The stop criteria is assigned only when one
        /// exists; otherwise the request keeps its default, which leaves the clip without a stop
        /// condition.
        /// </summary>
        private ClipCreationStart GetClipCreationStart(string clipId, ulong startClipFramePosition)
        {
            Logger.Info($"Channel {Name} - Current frame position is {CurrentFrameInfo.position}");

            var startCriteria = GetStartCriteria(clipId, startClipFramePosition);
            var stopCriteria = GetStopCriteria(clipId);

            var clipCreationStart = new ClipCreationStart
            {
                clipId = clipId,
                startCriteria = startCriteria
            };

            if (stopCriteria != null)
            {
                clipCreationStart.stopCriteria = stopCriteria;
            }

            return clipCreationStart;
        }

        /// <summary>
        /// Picks the stop rule in priority order: a valid Out timecode gives an absolute stop
        /// frame; otherwise a valid duration gives a relative stop; otherwise null. For example,
        /// with Out invalid, a valid 250-frame duration and UseTimecodeAsChunkingStopCriteria off,
        /// the result is CriteriaFrameRelative with frame 250.
        /// </summary>
        private CriteriaFrame GetStopCriteria(string clipId)
        {
            CriteriaFrame stopCriteria = null;

            if (IsOutTimecodeValid)
            {
                stopCriteria = new CriteriaFrameAbsolute
                {
                    frame = OutTimecode.FramePosition
                };

                Logger.Info($"Channel {Name} - Clip with Id " + clipId + " will stop at frame position: " + OutTimecode.FramePosition);
            }
            else if (IsClipDurationValid)
            {
                // This setting chooses between a relative stop counted on timecode, which uses
                // ChunkingDurationInFrames, and one counted in frames, which uses ClipDuration.
                if (Settings.Default.UseTimecodeAsChunkingStopCriteria)
                {
                    stopCriteria = new CriteriaTimecodeRelative
                    {
                        frame = (ulong)ChunkingDurationInFrames
                    };
                    Logger.Info($"Channel {Name} - Clip with Id " + clipId + " will stop on timecode after duration (in frames): " + ClipDuration.AbsoluteFrameCount);
                }
                else
                {
                    stopCriteria = new CriteriaFrameRelative
                    {
                        frame = ClipDuration.AbsoluteFrameCount
                    };
                    Logger.Info($"Channel {Name} - Clip with Id " + clipId + " will stop with duration (in frames): " + ClipDuration.AbsoluteFrameCount);
                }
            }
            else
            {
                Logger.Info($"Channel {Name} - Clip with Id " + clipId + " has no stop condition");
            }

            return stopCriteria;
        }

        /// <summary>
        /// Always an absolute frame criteria; clipId is used only for the log line.
        /// </summary>
        private Criteria GetStartCriteria(string clipId, ulong startClipFrame)
        {
            Criteria startCriteria = new CriteriaFrameAbsolute
            {
                frame = startClipFrame
            };

            Logger.Info($"Channel {Name} - Clip with Id " + clipId + " will start at frame position: " + startClipFrame);
            return startCriteria;
        }

        /// <summary>
        /// Starts from the current frame's timecode and steps back JumpBackSeconds times the frame
        /// rate, for example 5 s at 25 fps gives 125 frames. It then compares the last timecode
        /// available from that point against the start of the most recent recordable range. The
        /// result is whichever has the later frame position; on a tie, the range start is used.
        /// </summary>
        private MresTimecode GetCurrentTimecodeStartCriteria()
        {
            MresTimecode timecode = TimecodeHelper.CreateTimecodeFromFrameInfo(CurrentFrameInfo);
            MresTimecode backTimecode = TimecodeHelper.GetPreviousTimecodeBy(timecode, Settings.Default.JumpBackSeconds * timecode.FrameRate);
            var availableTimecodes = GetTimecodeAvailableListOrderedByDate(backTimecode);
            var recordableTimecodes = GetMostRecentTimecodeRange();

            ulong recordableFramePosition = recordableTimecodes.InFramePosition;

            // The empty check comes first because Last throws on an empty sequence.
            if (availableTimecodes.Any() && availableTimecodes.Last().FramePosition > recordableFramePosition)
            {
                backTimecode = availableTimecodes.Last();
            }
            else
            {
                backTimecode = recordableTimecodes.InTimecode;
            }
            return backTimecode;
        }

        /// <summary>
        /// Each warning text is shown once. GetClipInfoForCurrentRecording clears
        /// _warningsAlreadySent when a poll reports no warnings, so a warning that returns after a
        /// clean poll is shown again.
        /// </summary>
        private void SendWarningNotifications(string[] warnings)
        {
            foreach (var warning in warnings)
            {
                if (!_warningsAlreadySent.Contains(warning))
                {
                    NotificationManager.Instance.ShowWarningNotification(warning, NotificationSource.Clip, Channel.Name);
                    _warningsAlreadySent.Add(warning);
                }
            }
        }

        private void GetClipInfoForCurrentRecording()
        {
            // Runs first so that a clip started outside this view is adopted and polled in the
            // same call.
            TryToGetANewRecordingFromClipList();

            if (!string.IsNullOrEmpty(CurrentRecordingClipId))
            {
                var clipInfoResponse = _loopRecorderSoap.ClipCreationClipInfo2(
                    new ClipCreationClipInfo2
                    {
                        clipId = CurrentRecordingClipId,
                    });

                // The clip fields are updated only on an OK response, but
                // CheckCurrentRecordingHasStopped below still receives the response whatever its
                // code.
                if (clipInfoResponse.@base.code == ResponseCode.ResponseCodeOk)
                {
                    CurrentRecordingClipName = clipInfoResponse.name;

                    CurrentRecordingDistanceToHead = clipInfoResponse.distanceToHead;

                    CurrentRecordingSpeed = RoundClipProcessingSpeed(clipInfoResponse);

                    // A null or empty warnings array both count as no warnings.
                    ClipHasWarnings = clipInfoResponse.warnings != null && clipInfoResponse.warnings.Length != 0;

                    if (ClipHasWarnings)
                    {
                        SendWarningNotifications(clipInfoResponse.warnings);
                    }
                    else
                    {
                        _warningsAlreadySent.Clear();
                    }

                    ClipWarnings = GetClipWarningMessage(clipInfoResponse.warnings);
                    CanShowCalendarForInTimecode = false;
                    CanShowCalendarForOutTimecode = false;

                    FilesCount = clipInfoResponse.filescount;

                    // Each clip's counters are incremented at most once. When the awaited clip
                    // reaches Running, the pending flag is cleared and counters go up only if
                    // clipErrorCode is 0. Failed clears the flag with no increment. Any other
                    // state, such as Starting, keeps waiting for a later poll.
                    if (IsUpdateCounterTypesNeeded && CurrentRecordingClipId == _clipIdToBeUpdated)
                    {
                        if(clipInfoResponse.state == ClipState.ClipStateRunning)
                        {
                            IsUpdateCounterTypesNeeded = false;
                            _clipIdToBeUpdated = null;

                            if(clipInfoResponse.clipErrorCode == 0)
                            {
                                _channelCounterRepository.IncrementAllChannelCounterFor(Channel);
                            }
                        }
                        else if(clipInfoResponse.state == ClipState.ClipStateFailed)
                        { //If SOAP returned failed clip TC value can not be trusted

                            IsUpdateCounterTypesNeeded = false;
                            _clipIdToBeUpdated = null;
                        }
                    }

                    // The In/Out/duration update is skipped until the recorder reports a valid
                    // initial timecode, for example while the clip is still starting.
                    if (clipInfoResponse.initialFrame.timecode.valid)
                    {
                        UpdateCurrentRecordingInfo(clipInfoResponse);
                    }
                }

                CheckCurrentRecordingHasStopped(clipInfoResponse);
            }
            else
            {
                // With no clip tracked, the warning and file readouts are cleared. If
                // auto-recording is On or Recording, the next camera recording is started.
                ClipHasWarnings = false;
                ClipWarnings = "";
                FilesCount = 0;

                if (CameraAutoRecMode == CameraAutoRecMode.On || CameraAutoRecMode == CameraAutoRecMode.Recording)
                    StartNextCameraRecording();
            }
        }

        private double RoundClipProcessingSpeed(ClipCreationClipInfoResponse2 clipInfoResponse)
        {
            // Math.Round to two decimals, for example 0.98765 becomes 0.99; by default midpoints
            // round to even.
            return Math.Round(clipInfoResponse.processingSpeed, 2);
        }

        private void UpdateCurrentRecordingInfo(ClipCreationClipInfoResponse2 clipInfoResponse)
        {
            // The initial frame position is stored first because the new InTimecode is built with
            // it.
            CurrentRecordingInitialPosition = clipInfoResponse.initialFrame.position;

            // A date the user set on a valid In timecode is kept; otherwise the date comes from
            // the response's Unix timestamp converted to local time.
            var dateFromTimecodeTimeStamp = (IsInTimecodeValid && InTimecodeDate.HasValue ? InTimecodeDate.Value : DateTimeHelper.ConvertToLocalDateTime(clipInfoResponse.unixtimestamp));

            InTimecode = new MresTimecode((ushort)clipInfoResponse.initialFrame.timecode.frameRate,
                                            clipInfoResponse.initialFrame.timecode.frameCount,
                                            clipInfoResponse.initialFrame.timecode.dropFrame,
                                            dateFromTimecodeTimeStamp,
                                            CurrentRecordingInitialPosition);

            try
            {
                // For a camera clip with a positive duration, Out is set to In plus that duration
                // once the recorder's next camera clip name differs from the current one. Both
                // frame count and frame position are shifted: In count 1000, position 5000 and
                // duration 250 give Out count 1250, position 5250. Failures here are only logged,
                // so the rest of the update still runs.
                if(_currentRecordingCameraClip != null && _currentRecordingCameraClip.Duration.FrameCount > 0)
                {
                    var cameraInfoResponse = _loopRecorderSoap.GetNextCameraInfo(new GetNextCameraInfo { currentClipName = "" });

                    if(cameraInfoResponse.cameraInfo.clipName != _currentRecordingCameraClip.ClipName)
                    {
                        OutTimecode = new MresTimecode(InTimecode.FrameRate, (long)(InTimecode.AbsoluteFrameCount + _currentRecordingCameraClip.Duration.AbsoluteFrameCount), InTimecode.DropFrame, InTimecode.TimecodeDate, InTimecode.FramePosition + _currentRecordingCameraClip.Duration.AbsoluteFrameCount);

                        ClipDuration = _currentRecordingCameraClip.Duration;
                    }
                }

            }
            catch(Exception ex)
            {
                Logger.Error("Error checking current camera clip: " + ex.Message);
            }

            // One-shot flag: Out is recomputed from the duration once, on the first update after
            // an In timecode arrives, and the flag is then cleared.
            if (_updateOutTimecodeFromDurationAfterReceivingInTimecode)
            {
                UpdateOutTimecodeFromDurationWhenClipIsRecording();
                _updateOutTimecodeFromDurationAfterReceivingInTimecode = false;
            }

            // A valid duration takes priority, so Out follows In plus duration. Only when the
            // duration is invalid is it derived from In and Out instead. Either value is left
            // alone while the user is editing it, so typed input is not overwritten by the poll.
            if (IsClipDurationValid)
            {
                if (!IsOutTimecodeEditing)
                {
                    OutTimecode = GetOutTimecodeFromInAndDuration();
                }
            }
            else if (IsOutTimecodeValid)
            {
                if (!IsClipDurationEditing)
                {
                    ClipDuration = GetDurationFromInAndOut();
                }
            }

            CurrentRecordingConfiguredDuration = clipInfoResponse.configuredduration;

            // Runs after CurrentRecordingConfiguredDuration is stored, so it sees this poll's
            // value.
            UpdateClipDurationFromSoap();
        }

        private void UpdateStopConditionPromptMessage()
        {
            MresTimecode currentTimecode;
            // On the close path below, the current timecode from this call is not needed.
            var framesToEnd = GetCurrentRecordingFramesDistanceToEndInSeconds(out currentTimecode);

            // At 10 or fewer units left, as returned by
            // GetCurrentRecordingFramesDistanceToEndInSeconds, the prompt is answered No and
            // closed synchronously on the UI thread. It is not updated further.
            if (10 >= framesToEnd)
            {
                Execute.OnUIThread(() =>
                {
                    _stopClipConditionWindow.Result = MessageBoxResult.No;
                    _stopClipConditionWindow.Close();
                });
                return;
            }

            string retentionUpperCase;
            string retentionLowerCase;
            var updatedStopConditionMessage = GetStopConditionPromptMessage(currentTimecode, out retentionUpperCase, out retentionLowerCase);

            // The message is pushed asynchronously and only if the prompt window still exists.
            if (_stopClipConditionWindow != null)
            {
                Execute.BeginOnUIThread(() => { _stopClipConditionWindow.Message = updatedStopConditionMessage;});
            }
        }

        private void UpdateClipDurationFromSoap()
        {
            // Copies the recorder's configured duration into ClipDuration only when it is valid
            // and positive and no valid duration is set or being edited. The copy has no date and
            // frame position 0.
            if (CurrentRecordingConfiguredDuration.valid && CurrentRecordingConfiguredDuration.frameCount > 0 && !IsClipDurationValid && !IsClipDurationEditing)
            {
                this.ClipDuration = new MresTimecode((ushort)CurrentRecordingConfiguredDuration.frameRate,
                    CurrentRecordingConfiguredDuration.frameCount,
                    CurrentRecordingConfiguredDuration.dropFrame, null, 0);
            }
        }

        /// <summary>
        /// Duration is Out minus In for both frame count and frame position. For example, In
        /// 1000/5000 and Out 1250/5250 give 250/250. Rate and drop-frame flag come from the current
        /// frame, and the date is DateTime.Now.
        /// </summary>
        private MresTimecode GetDurationFromInAndOut()
        {

            return new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate,
                                    (long)(OutTimecode.AbsoluteFrameCount - InTimecode.AbsoluteFrameCount),
                                    CurrentFrameInfo.timecode.dropFrame,
                                    DateTime.Now,
                                    OutTimecode.FramePosition - InTimecode.FramePosition);
        }

        /// <summary>
        /// Inverse of GetOutTimecodeFromInAndDuration: Out 1250/5250 minus a 250-frame duration
        /// gives 1000/5000, keeping Out's date.
        /// </summary>
        private MresTimecode GetInTimecodeFromOutAndDuration()
        {
            return new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate,
                                    (long)(OutTimecode.AbsoluteFrameCount - ClipDuration.AbsoluteFrameCount),
                                    CurrentFrameInfo.timecode.dropFrame,
                                    OutTimecode.TimecodeDate,
                                    OutTimecode.FramePosition - ClipDuration.AbsoluteFrameCount);
        }

        /// <summary>
        /// Adds the duration to In's frame count and position. InTimecode.TimecodeDate must have a
        /// value, since Nullable.Value throws otherwise. The date stays In's date when In's count
        /// is at most the existing OutTimecode's count, and becomes the next day otherwise. The
        /// comparison uses the previous Out, not the value being built.
        /// </summary>
        private MresTimecode GetOutTimecodeFromInAndDuration()
        {
            var inTimecode = new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate,
                                              (long)(InTimecode.AbsoluteFrameCount + ClipDuration.AbsoluteFrameCount),
                                              CurrentFrameInfo.timecode.dropFrame,
                                              null,
                                              InTimecode.FramePosition + ClipDuration.AbsoluteFrameCount);

            inTimecode.TimecodeDate = (InTimecode.AbsoluteFrameCount <= OutTimecode.AbsoluteFrameCount ?
                                       InTimecode.TimecodeDate.Value :
                                       InTimecode.TimecodeDate.Value.AddDays(1));

            return inTimecode;
        }

        private void TryToGetANewRecordingFromClipList()
        {
            // Only looks for a clip when none is tracked. Running clips are preferred over
            // starting ones, and the first id returned is taken.
            if (string.IsNullOrEmpty(CurrentRecordingClipId))
            {
                var clipListResponse = RequestRunningClips();

                if (clipListResponse.clipIds != null && clipListResponse.clipIds.Any())
                {
                    IsRecording = true;
                    IsWaitingForClipToStart = false;
                    CurrentRecordingClipId = clipListResponse.clipIds.First();
                }
                else
                {
                    var clipListStartingResponse = RequestStartingClips();

                    if (clipListStartingResponse.clipIds != null && clipListStartingResponse.clipIds.Any())
                    {
                        // A starting clip is tracked as recording but marked as waiting, whereas a
                        // running clip clears the waiting flag.
                        IsWaitingForClipToStart = true;
                        IsRecording = true;
                        CurrentRecordingClipId = clipListStartingResponse.clipIds.First();
                    }
                }

                if (!string.IsNullOrWhiteSpace(CurrentRecordingClipId))
                {
                    // Adopting a clip moves Preconfigured chunking to ChunkingRecording and
                    // auto-recording from On to Recording. ChunkingModeToPreconfigured reverses
                    // the first change on stop.
                    if (ChunkingMode == ChunkingMode.Preconfigured) 
                    {
                        ChunkingMode = ChunkingMode.ChunkingRecording;
                    }

                    if (CameraAutoRecMode == CameraAutoRecMode.On)
                    {
                        CameraAutoRecMode = CameraAutoRecMode.Recording;
                    }

                    if (IsRecordingInChunkingMode)
                    {
                        StartNewChunkRecording();
                    }
                }
            }
        }

        /// <summary>
        /// Lists clips in the Starting state only; RequestRunningClips differs only in asking for
        /// Running.
        /// </summary>
        private ClipCreationClipListResponse RequestStartingClips()
        {
            var clipsList = _loopRecorderSoap.ClipCreationClipList(new ClipCreationClipList()
            {
                states = new ClipState[1] { ClipState.ClipStateStarting }
            });

            return clipsList;
        }

        private ClipCreationClipListResponse RequestRunningClips()
        {
            var clipsList = _loopRecorderSoap.ClipCreationClipList(new ClipCreationClipList()
            {
                states = new ClipState[1] { ClipState.ClipStateRunning }
            });

            return clipsList;
        }

        private void UpdateCameraList()
        {
            try
            {
                // Only fetched while the details panel shows the camera clip list.
                if (!ShowDetails || DetailsList != DetailsList.CameraClipList)
                {
                    return;
                }

                var newList = new BindableCollection<CameraClipInfo>();

                // The page number shown is one-based, while the recorder's pageId is zero-based.
                var cameraInfo = _loopRecorderSoap.GetCameraInfo(new GetCameraInfo { pageId = CameraClipListPageNumber - 1, pageSize = CameraClipListPageSize });

                // A reply with items but zero total pages is shown as one page.
                if(cameraInfo.totalPages == 0 && cameraInfo.cameraInfoDataArray.Length > 0)
                {
                    CameraClipListTotalPages = 1;
                }
                else
                {
                    CameraClipListTotalPages = cameraInfo.totalPages;
                }

                foreach (var cameraInfoData in cameraInfo.cameraInfoDataArray)
                {
                    newList.Add(ConvertToCameraClipInfo(cameraInfoData));
                }

                // A new collection replaces the old one rather than editing it in place, and both
                // properties are then notified so the view rebinds.
                CameraClipList = newList;
                GetCameraClipInfoList(false);

                NotifyOfPropertyChange(() => CameraClipListEmptyMessage);
                NotifyOfPropertyChange(() => CameraClipList);
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level and leave the list empty rather than stale.
                Logger.Info(string.Format("Error getting camera clip info from server {0}", ex.Message));

                CameraClipList.Clear();
                NotifyOfPropertyChange(() => CameraClipListEmptyMessage);
            }
        }

        private void UpdateLogHistory()
        {
            try
            {
                if (!ShowDetails || DetailsList != DetailsList.LogHistory)
                {
                    return;
                }

                // With no log levels selected, no request is made. The list and page counters are
                // reset on the UI thread.
                if (_logLevels.Any() == false)
                {
                    Execute.BeginOnUIThread(() =>
                    {
                        LogInfoListPageNumber = 0;
                        LogInfoListTotalPages = 0;
                        LogInfoList.Clear();
                        NotifyOfPropertyChange(() => LogInfoListEmptyMessage);
                    });

                    return;
                }

                // Cleared before the request, so a failure leaves the list empty through the catch
                // below.
                LogInfoList.Clear();

                var logInfoPage = _loopRecorderSoap.GetLogHistoryPage(new GetLogHistoryPage
                {
                    levels = _logLevels,
                    pageId = LogInfoListPageNumber - 1,
                    pageSize = LogInfoListPageSize
                });

                LogInfoListTotalPages = logInfoPage.totalPages;

                foreach (LogInfoData logInfoData in logInfoPage.logInfoDataArray)
                {
                    // Running row number across pages: the third row of page 3 with page size 20
                    // is 2 + 1 + 2 * 20 = 43.
                    var index = (LogInfoList.Count + 1 + (LogInfoListPageNumber - 1) * LogInfoListPageSize).ToString();
                    
                    var logInfo = new LogInfo(index, DateTimeHelper.ConvertToLocalDateTime(logInfoData.timestamp), logInfoData.level.ToFriendlyString(),
                        logInfoData.source.ToFriendlyString(), logInfoData.message);
                    
                    LogInfoList.Add(logInfo);
                }

                NotifyOfPropertyChange(() => LogInfoListEmptyMessage);
            }
            catch (Exception)
            {
                LogInfoList.Clear();
                NotifyOfPropertyChange(() => LogInfoListEmptyMessage);
            }
        }

        private void UpdateClipList(bool forceResetClipList)
        {
            try
            {
                if (!ShowDetails || DetailsList != DetailsList.ClipList)
                {
                    return;
                }

                // With no clip states selected, no request is made. The list, page counters and
                // selection are reset on the UI thread.
                if (_clipStates.Any() == false)
                {
                    Execute.BeginOnUIThread(() =>
                    {
                        ClipListPageNumber = 0;
                        ClipListTotalPages = 0;
                        ClipList.Clear();
                        _selectedClipIds.Clear();
                        NotifyOfPropertyChange(() => ClipListEmptyMessage);
                    });

                    return;
                }

                // GetSelectedClipIds fills _selectedClipIds for the current page before
                // GetClipInfoList runs.
                GetSelectedClipIds();
                GetClipInfoList(forceResetClipList);
                NotifyOfPropertyChange(() => ClipListEmptyMessage);
            }
            catch (Exception)
            {
                ClipList.Clear();
                NotifyOfPropertyChange(() => ClipListEmptyMessage);
            }
        }

        /// <summary>
        /// Requests the first page, of at most two clips, in Failed or Finished state and reads the
        /// first id returned. PreviousClipFailed is true only when that clip's info reports Failed.
        /// An empty reply sets it to false.
        /// </summary>
        private void CheckIfLastClipFailed()
        {
            List<ClipState> states = new List<ClipState>();
            states.Add(ClipState.ClipStateFailed);
            states.Add(ClipState.ClipStateFinished);

            var clipsList = new ClipCreationClipListPage
            {
                states = states.ToArray(),
                pageId = 0,
                pageSize = 2
            };
            var selectedClipsResponse = _loopRecorderSoap.ClipCreationClipListPage(clipsList);

            if (selectedClipsResponse.clipIds.Length > 0)
            {
                var clipId = selectedClipsResponse.clipIds[0];

                var clipId2 = new ClipCreationClipInfo2
                {
                    clipId = clipId
                };

                var clip = _loopRecorderSoap.ClipCreationClipInfo2(clipId2);
                if (clip.state == ClipState.ClipStateFailed)
                {
                    PreviousClipFailed = true;
                }
                else
                {
                    PreviousClipFailed = false;
                }
            }
            else
            {
                PreviousClipFailed = false;
            }
        }

        private void GetSelectedClipIds()
        {
            var clipsList = new ClipCreationClipListPage
            {
                states = _clipStates,
                pageId = ClipListPageNumber - 1,
                pageSize = ClipListPageSize
            };

            // The ids are fetched on the calling thread, while the page counters below are set
            // later on the UI thread from the same response.
            var selectedClipsResponse = _loopRecorderSoap.ClipCreationClipListPage(clipsList);

            _selectedClipIds = new List<string>(selectedClipsResponse.clipIds);

            Execute.BeginOnUIThread(() =>
            {
                ClipListTotalPages = selectedClipsResponse.totalPages;

                // Zero pages forces page 0. A page number of 0 becomes 1 once pages exist.
                if (ClipListTotalPages == 0)
                {
                    ClipListPageNumber = 0;
                    return;
                }

                if (ClipListPageNumber == 0)
                {
                    ClipListPageNumber = 1;
                }
            });
        }

        /// <summary>
        /// Get the current recorder state and sets a custom message with the error codes
        /// </summary>
        private void UpdateRecorderState(RecorderInfoExtResponse recorderInfoResponse)
        {
            RecorderState = recorderInfoResponse.state;
            // The recorder's error list is shown one error per line, only while the state is
            // CoreStateError. Any other state clears it.
            RecorderError = RecorderState == nsCoreState.CoreStateError
                                ? string.Join("\n", recorderInfoResponse.errors)
                                : string.Empty;
        }
    }
}
