/*
 * Handles several jobs for a channel's view model. It validates the recording profile and resolves
 * the server host name to an IP address on background workers. It starts chained chunking and
 * camera-clip recordings on their own threads. It also works out the date and frame position of an
 * In timecode from the recorder's timecode breaks and the available-timecode lists. Most of this
 * goes through SOAP calls on _loopRecorderSoap and reads the frame rate and timestamp from
 * CurrentFrameInfo. Other helpers build the log-level filter, the empty-list messages and the
 * calendar dialog. These helpers share InTimecode, OutTimecode, the pending counter update
 * (_clipIdToBeUpdated) and the once-only error logging flag _repeatedErrorLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using Caliburn.Micro;
using Microsoft.WindowsAPICodePack.Dialogs;
using ValvaVik;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Properties;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, IChannelViewModel, IDisposable, IDataErrorInfo, IHandle<EntityAddedEvent<RecordProfile>>,
        IHandle<EntityUpdatedEvent<RecordProfile>>, IHandle<EntityDeletedEvent<RecordProfile>>,
        IHandle<EntityUpdatedEvent<Channel>>, IHandle<EntityAddedEvent<WildRecordNaming>>, IHandle<EntityUpdatedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<WildRecordNaming>>,
        IHandle<EntityDeletedEvent<Clipnaming>>, IHandle<ClipNamingIsValidUpdatedEvent>,
        IHandle<EntityAddedEvent<Server>>, IHandle<EntityUpdatedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>,
        IHandle<MresPLayerMonitorOpenedEvent>
    {
        #region RecordProfile

        /// <summary>
        /// Completion handler for the host-name conversion worker. A non-null Result is the
        /// resolved address string. A null Result means the lookup threw, because DoWork maps every
        /// exception to null, or it returned nothing. In that case the cached address is cleared
        /// and the channel is flagged through RecorderHasSoapCommunicationErrors.
        /// </summary>
        private void OnConvertServerAddressToIpAddressBackgroundWorkerOnRunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (runWorkerCompletedEventArgs.Result != null)
            {
                IpConvertedServerAddress = (string) runWorkerCompletedEventArgs.Result;
            }
            else
            {
                IpConvertedServerAddress = null;
                RecorderHasSoapCommunicationErrors();
            }
        }

        /// <summary>
        /// Only the failure path is handled here, because a successful validation sets its flags
        /// and notifications inside DoWork. An exception thrown in DoWork, for example by the
        /// CheckProfileValidation SOAP call, lands in Error. The validate button must then be
        /// re-enabled here, since DoWork never reached its own final re-enable.
        /// </summary>
        private void OnValidateProfileBackgroundOnRunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (runWorkerCompletedEventArgs.Error != null)
            {
                Logger.Error(string.Format("Channel {0} - Profile validation failed: {1}", Name,
                    runWorkerCompletedEventArgs.Error.Message));
                IsValidateProfileEnabled = true;
                NotificationManager.Instance.ShowWarningNotification(
                    "Could not validate profile at this time.",
                    NotificationSource.Clip, Channel.Name, "");
            }
        }

        /// <summary>
        /// CheckProfile gives a validation id in one of three forms. Null means the profile itself
        /// could not be checked and is marked invalid. An empty string means validation could not
        /// start, and the validity flags are left as they were. Any other id is polled until the
        /// backend reports it finished or the retry budget runs out.
        /// </summary>
        private void OnValidateProfileBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            IsValidateProfileEnabled = false;
            string validationId = CheckProfile();
            if (validationId == null)
            {
                IsValidateProfileEnabled = true;
                IsValidProfile = false;
                IsInvalidProfile = true;
                ValidateProfileMessage =
                    "Validation could not be completed. Please check your Recording Profile.";
                NotificationManager.Instance.ShowWarningNotification(
                    "Could not validate profile. Please check you have a valid profile",
                    NotificationSource.Clip, Channel.Name, "");
                return;
            }

            if (validationId.Length == 0)
            {
                IsValidateProfileEnabled = true;
                NotificationManager.Instance.ShowWarningNotification(
                    "Could not validate profile at this time.",
                    NotificationSource.Clip, Channel.Name, "");
                return;
            }

            bool isValidatingProfile = true;
            // Both a missing SOAP client and an unfinished response use up one try and sleep one
            // second. With StopSecondsThreshold at 10, the loop gives up after roughly ten seconds
            // plus the time the calls take.
            int remainingTries = StopSecondsThreshold;
            while (isValidatingProfile && remainingTries > 0)
            {
                if (_loopRecorderSoap == null)
                {
                    remainingTries--;
                    Thread.Sleep(1000);
                }
                else
                {
                    var request = new CheckProfileValidation {validationId = validationId};
                    // Each poll is a separate SOAP request carrying the same validation id, and
                    // the loop ends only when finished is true.
                    var response = _loopRecorderSoap.CheckProfileValidation(request);
                    if (!response.finished)
                    {
                        remainingTries--;
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        // The backend message is stamped with the current UTC date and time. The
                        // branch below then replaces it or prefixes it: "bad input" becomes
                        // "Invalid Recording Profile: bad input (date time)".
                        ValidateProfileMessage = response.validationMessage + " (" +
                                                 DateTime.UtcNow.ToShortDateString() + " " +
                                                 DateTime.UtcNow.ToShortTimeString() + ")";
                        bool valid;
                        // An empty validation message is the backend's sign that the profile
                        // passed, so the timestamped text is replaced with a fixed success text.
                        if (response.validationMessage == "")
                        {
                            ValidateProfileMessage = "Recording Profile is valid";
                            valid = true;
                        }
                        else
                        {
                            ValidateProfileMessage = "Invalid Recording Profile: " + ValidateProfileMessage;
                            valid = false;
                        }

                        IsValidProfile = valid;
                        IsInvalidProfile = !valid;
                        if (valid)
                        {
                            NotificationManager.Instance.ShowInfoNotification(
                                "Recording Profile is valid.",
                                NotificationSource.Clip, Channel.Name);
                        }
                        else
                        {
                            NotificationManager.Instance.ShowWarningNotification(
                                ValidateProfileMessage,
                                NotificationSource.Clip, Channel.Name, "");
                        }

                        isValidatingProfile = false;
                    }
                }
            }

            // Reached only when the budget ran out before a finished response. The flags end with
            // IsValidProfile false and IsInvalidProfile true, so the profile shows as invalid with
            // a timeout message.
            if (isValidatingProfile && remainingTries <= 0)
            {
                IsValidProfile = false;
                IsInvalidProfile = false;
                ValidateProfileMessage = "Profile validation took too long to respond";
                IsInvalidProfile = true;
                NotificationManager.Instance.ShowWarningNotification(
                    "Timeout while waiting for profile validation",
                    NotificationSource.Clip, Channel.Name, "");
                isValidatingProfile = false;
            }

            // Re-enables the button after both the finished and the timed-out paths. The two early
            // returns above re-enable it themselves.
            IsValidateProfileEnabled = true;
        }

        /// <summary>
        /// Runs on the worker thread so a slow DNS lookup does not block the UI. Any exception
        /// becomes a null Result, which the completion handler treats as a communication error.
        /// </summary>
        private void OnConvertServerAddressToIpAddressBackgroundWorkerDoWork(object sender , DoWorkEventArgs e )
        {
            try
            {
                e.Result = StringHelpers.ConvertHostNameToIpAddress( Channel.Server.ServerAddress );
            }
            catch ( Exception )
            {
                e.Result = null;
            }
        }

        /// <summary>
        /// Relays changes from the record profile. "IsValid" re-raises RecordProfile and the three
        /// Can* start guards so the bound buttons re-evaluate. "Changed" refreshes whether audio
        /// mapping can be edited.
        /// </summary>
        private void OnRecordProfilePropertyChanged(object sender,PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "IsValid")
            {
                NotifyOfPropertyChange(() => RecordProfile);
                NotifyOfPropertyChange(() => CanStartRecording);
                NotifyOfPropertyChange(() => CanStartSeamlessRecording);
                NotifyOfPropertyChange(() => CanStartWildRecording);
            }

            if (propertyChangedEventArgs.PropertyName == "Changed")
            {
                NotifyOfPropertyChange(() => IsAudioMappingEnabled);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Chunking is refused when there is no clip duration, when it is the default value, or
        /// when it is shorter than the minimum. For example, a 10-second minimum at 25 fps is 250
        /// frames, so a 200-frame duration is invalid.
        /// </summary>
        private bool IsClipDurationInvalidForChunking()
        {
            return (ClipDuration == null || ClipDuration.IsDefault
                    || GetMinimumChunkingDurationInFrames() > (long) ClipDuration.AbsoluteFrameCount);
        }

        /// <summary>
        /// Converts the minimum from seconds to frames using the current frame info's rate. For
        /// example, 10 s at 30 fps gives 300 frames, so CurrentFrameInfo must already be populated.
        /// </summary>
        private long GetMinimumChunkingDurationInFrames()
        {
            return MinimumChunkingDurationInSeconds*(ushort) CurrentFrameInfo.timecode.frameRate;
        }

        /// <summary>
        /// The overlap is SeamlessOverlap seconds expressed as frames at the current rate. The
        /// constructor's second argument is a frame count. That frame count is subtracted from the
        /// stop timecode, keeping the stop timecode's rate and drop-frame flag. For example, at 25
        /// fps with an overlap of 2, 50 frames are subtracted, so a stop at frame 1000 becomes 950.
        /// </summary>
        private MresTimecode GetSeamlessTimecodeWithOverlap(MresTimecode stopTimecode)
        {
            var overlap = new MresTimecode(
                (ushort) CurrentFrameInfo.timecode.frameRate,
                (ushort) CurrentFrameInfo.timecode.frameRate*Settings.Default.SeamlessOverlap,
                CurrentFrameInfo.timecode.dropFrame);

            var result = new MresTimecode(stopTimecode.FrameRate, stopTimecode.FrameCount - overlap.FrameCount,
                stopTimecode.DropFrame);

            return result;
        }

        /// <summary>
        /// If a counter update is pending for exactly the clip now recording, the channel counters
        /// are incremented once and the pending id is cleared. This keeps the next clip from
        /// incrementing them again. The backend lookup then runs off the UI thread.
        /// </summary>
        private void StartNextCameraRecording()
        {
            if (IsUpdateCounterTypesNeeded && CurrentRecordingClipId == _clipIdToBeUpdated)
            {
                IsUpdateCounterTypesNeeded = false;

                _clipIdToBeUpdated = null;
                _channelCounterRepository.IncrementAllChannelCounterFor(Channel);
            }

            // Every exception inside the thread body is caught and logged. An unhandled exception
            // on a plain Thread would end the process.
            var _playlistThread = new Thread(() =>
            {
              try
              {
                // This is soap call to the backend which gets the next camera clip id
                var getNextCameraInfoResponse = _loopRecorderSoap.GetNextCameraInfo(new GetNextCameraInfo {
                        currentClipName = LastCameraRecordingClipName
                    });

                // A non-OK response and an empty clip name below share _repeatedErrorLog. After
                // the first failure is logged, further failures stay silent until a clip is
                // recorded successfully.
                if(getNextCameraInfoResponse.@base.code != ResponseCode.ResponseCodeOk)
                {
                    // Just logs on the first time until a new clip is found
                    if (_repeatedErrorLog == false)
                    {
                        Logger.Info("Error starting Camera Clip Auto Recording: " + getNextCameraInfoResponse.@base.message);
                        _repeatedErrorLog = true;
                    }

                    // Waits some time before checking again
                    Thread.Sleep(2000);
                    return;
                }

                // An OK response without a clip name means the backend has no further camera clip
                // after LastCameraRecordingClipName.
                if (string.IsNullOrEmpty(getNextCameraInfoResponse.cameraInfo.clipName))
                {
                    // Just logs on the first time until a new clip is found
                    if (_repeatedErrorLog == false)
                    {
                        Logger.Info(string.Format("Could not find any camera clip to record."));
                        _repeatedErrorLog = true;
                    }

                    // Waits some time before checking again
                    Thread.Sleep(2000);
                    return;
                }

                // This will only be executed if a camera clip was found and the SOAP response was correct
                RecordCameraClip(ConvertToCameraClipInfo(getNextCameraInfoResponse.cameraInfo));
                // Logging happens only after RecordCameraClip returns without throwing. Resetting
                // _repeatedErrorLog afterwards lets the next failure be logged again.
                Logger.Info(string.Format("Channel {0} - New Camera Auto Recording Clip Id is {1}", Name,
                    LastCameraRecordingClipName));
                _repeatedErrorLog = false;
              }
              catch (Exception exception)
              {
                  Logger.Error(string.Format("Channel {0} - Error starting Camera Clip Auto Recording: {1}", Name,
                      exception.Message));
              }
            });

            _playlistThread.Start();
        }

        /// <summary>
        /// Maps the SOAP camera info into the local CameraClipInfo. The duration becomes an
        /// MresTimecode with its rate cast to ushort. The start timestamp is converted to local
        /// time and stored as text. The start frame also gives a default timecode.
        /// </summary>
        private CameraClipInfo ConvertToCameraClipInfo(CameraInfo cameraInfoData)
        {
            var duration = new MresTimecode((ushort) cameraInfoData.duration.frameRate,
                cameraInfoData.duration.frameCount,
                cameraInfoData.duration.dropFrame);

            var cameraClipInfo = new CameraClipInfo(
                cameraInfoData.clipName,
                cameraInfoData.startFrame.timecode.text,
                DateTimeHelper.ConvertToLocalDateTime(cameraInfoData.startFrame.timestamp).ToString(),
                duration,
                TimecodeHelper.CreateDefaultTimecode(cameraInfoData.startFrame),
                cameraInfoData.recState);

            return cameraClipInfo;
        }

        /// <summary>
        /// Applies the same once-only counter increment as the camera path. It then picks a stop
        /// criterion of ChunkingDurationInFrames, counted in timecode when
        /// UseTimecodeAsChunkingStopCriteria is set and in raw frames otherwise.
        /// </summary>
        private void StartNewChunkRecording()
        {
            if (IsUpdateCounterTypesNeeded && CurrentRecordingClipId == _clipIdToBeUpdated)
            {
                IsUpdateCounterTypesNeeded = false;
                _clipIdToBeUpdated = null;

                _channelCounterRepository.IncrementAllChannelCounterFor(Channel);
            }

            Criteria stopCriteria;
            if (Settings.Default.UseTimecodeAsChunkingStopCriteria)
            {
                stopCriteria = new CriteriaTimecodeRelative { frame = (ulong) ChunkingDurationInFrames };
            }
            else
            {
                stopCriteria = new CriteriaFrameRelative { frame = (ulong) ChunkingDurationInFrames };
            }

            Logger.Info(string.Format(
                "Channel {0} - Starting new chunking (seamless) recording with duration (frames) {1}",
                Name, ChunkingDurationInFrames));

            // The filename timecode and the seamless start run on a separate thread. A whitespace
            // or empty resultMessage means no recording was started.
            var _chunkingThread = new Thread(() =>
            {
                string resultMessage;
                MresTimecode seamlessTimecodeForFilename;

                seamlessTimecodeForFilename = GetChunkingSeamlessTimecodeForFileName();

                ExecuteSeamlessRecording(stopCriteria, seamlessTimecodeForFilename, out resultMessage, false);

                if (string.IsNullOrWhiteSpace(resultMessage))
                {
                    Logger.Error(string.Format("Channel {0} - Failed to start seamless chunking", Name));
                    // Reached when the seamless start failed; chunking is switched back to the
                    // preconfigured mode.
                    ChunkingModeToPreconfigured();
                }
                else
                {
                    // On success resultMessage is the new clip id. The filename timecode is kept
                    // as ChunkingInTimecode, which GetChunkingSeamlessTimecodeForFileName uses as
                    // its base whenever InTimecode is unset or default.
                    ChunkingInTimecode = seamlessTimecodeForFilename;
                    ChunkingClipIdSeamless = resultMessage ;
                    Logger.Info(string.Format("Channel {0} - New Chunking Clip Id is {1}", Name,
                        ChunkingClipIdSeamless));
                }
            });

            _chunkingThread.Start();
        }

        /// <summary>
        /// The base is InTimecode when it is set and not default, otherwise ChunkingInTimecode. Add
        /// is then applied with ChunkingDurationInFrames before the value is returned. Any
        /// exception, such as a null ChunkingInTimecode at Add, is logged and replaced with a
        /// default timecode built from the current frame.
        /// </summary>
        private MresTimecode GetChunkingSeamlessTimecodeForFileName()
        {
            try
            {
                MresTimecode seamlessTimecodeForFilename;
                if (InTimecode != null && !InTimecode.IsDefault)
                {
                    seamlessTimecodeForFilename = InTimecode;
                }
                else
                {
                    seamlessTimecodeForFilename = ChunkingInTimecode;
                }

                seamlessTimecodeForFilename.Add(ChunkingDurationInFrames);
                return seamlessTimecodeForFilename;
            }
            catch (Exception exception)
            {
                Logger.Error(string.Format("Channel {0} - Error while trying to get chunking timecode to use in file name: {1}", Name, exception.Message));
                return TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
            }
        }

        /// <summary>
        /// The ShowRecordingSpeedMode setting is an int compared against the enum. Always and Never
        /// decide directly. Any other value shows the speed only while recording is slower than
        /// realtime.
        /// </summary>
        private bool GetIsCurrentRecordingSpeedVisible()
        {
            if (Settings.Default.ShowRecordingSpeedMode == (int) ShowRecordingSpeedMode.Always)
            {
                return true;
            }

            if (Settings.Default.ShowRecordingSpeedMode == (int) ShowRecordingSpeedMode.Never)
            {
                return false;
            }

            return IsRecordingSpeedBelowRealtime;
        }

        /// <summary>
        /// Returns the start frame position and, through the out parameter, the timecode it came
        /// from. This is the In timecode when it is valid, and otherwise the current-timecode start
        /// criterion.
        /// </summary>
        private ulong GetStartClipFramePosition(out MresTimecode timecode)
        {
            ulong framePosition;
            if (IsInTimecodeValid)
            {
                timecode = InTimecode;
                framePosition = InTimecode.FramePosition;
            }
            else
            {
                timecode = GetCurrentTimecodeStartCriteria();
                framePosition = timecode.FramePosition;
            }

            return framePosition;
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException on a busy BackgroundWorker. A request
        /// made while a lookup is running is therefore dropped, and that lookup's result is used.
        /// </summary>
        private void ConvertServerAddressToIPv4()
        {
            if ( _convertServerAddressToIpAddressBackgroundWorker.IsBusy )
            {
                return;
            }
            _convertServerAddressToIpAddressBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Turns on info, warning and error. Debug is not changed here.
        /// </summary>
        private void InitializeLogLevels()
        {
            InfoLogLevel = true;
            WarningLogLevel = true;
            ErrorLogLevel = true;
        }

        /// <summary>
        /// Produces "server / channel", where the server part is one-based. For example, the second
        /// server with channel number 3 gives "2 / 3".
        /// </summary>
        private string GetServerChannelIdentification()
        {
            string channelName = Channel.ChannelNumber;
            string identification = _serverRepository.GetServerOneBasedIndex(Channel.Server).ToString() + " / " +
                                    channelName;
            return identification;
        }

        /// <summary>
        /// Pre-selects the list entry whose frame position matches the given timecode, or the last
        /// entry, and returns whatever the dialog yields.
        /// </summary>
        private MresTimecode OpenCalendarForTimecode(MresTimecode timecode, List<MresTimecode> timecodeList,
            TimecodeKind timecodeKind)
        {
            MresTimecode firstSelectedDate = GetInitialSelectedTimecodeForCalendar(timecode.FramePosition,
                timecodeList);

            return ShowTimecodeCalendarViewModel(firstSelectedDate, timecodeList, timecodeKind);
        }

        /// <summary>
        /// Clears the pending counter update along with the recording flags. Otherwise a later
        /// recording could increment counters for a clip that never started.
        /// </summary>
        private void ResetStateAfterFailedRecording()
        {
            IsRecording = false;
            IsWaitingForClipToStart = false;
            IsUpdateCounterTypesNeeded = false;
            _clipIdToBeUpdated = null;
        }

        /// <summary>
        /// Rebuilds the level filter in debug, info, warning, error order from the four toggles.
        /// The page goes back to 1 because a new filter changes the page count, and then the
        /// history is reloaded.
        /// </summary>
        private void UpdateLogLevels()
        {
            var selectedLogLevels = new List<LogLevel>();

            if (DebugLogLevel)
            {
                selectedLogLevels.Add(LogLevel.LogLevelDebug);
            }
            if (InfoLogLevel)
            {
                selectedLogLevels.Add(LogLevel.LogLevelInfo);
            }
            if (WarningLogLevel)
            {
                selectedLogLevels.Add(LogLevel.LogLevelWarning);
            }
            if (ErrorLogLevel)
            {
                selectedLogLevels.Add(LogLevel.LogLevelError);
            }

            _logLevels = selectedLogLevels.ToArray();

            LogInfoListPageNumber = 1;

            UpdateLogHistory();
        }

        /// <summary>
        /// The message is empty whenever the list has items, so the view can show it
        /// unconditionally.
        /// </summary>
        private string GetCameraClipListEmptyMessage()
        {
            if (!IsCameraClipListEmpty)
            {
                return string.Empty;
            }

            return string.Format("No camera clips found.");
        }

        /// <summary>
        /// A list that is empty because no level is selected gets a prompt instead. Otherwise the
        /// selected levels are listed by their friendly names, joined with commas.
        /// </summary>
        private string GetLogInfoListEmptyMessage()
        {
            if (!IsLogInfoListEmpty)
            {
                return string.Empty;
            }

            if (!_logLevels.Any())
            {
                return "Please select any log level above to find logs";
            }

            List<string> levelStrings = _logLevels.Select(logLevel => logLevel.ToFriendlyString()).ToList();
            string levelsString = string.Join(", ", levelStrings);
            return string.Format("No {0} logs found.", levelsString);
        }

        /// <summary>
        /// Refreshes only the detail tab that is showing. Opening Monitor also publishes the
        /// monitor-opened event and starts the remote player. Values not listed do nothing.
        /// </summary>
        private void UpdateDetailsList()
        {
            switch (DetailsList)
            {
                case DetailsList.ClipList:
                    UpdateClipList(true);
                    break;
                case DetailsList.TimecodeHistoryPage:
                    UpdateTimecodeHistory();
                    break;
                case DetailsList.LogHistory:
                    UpdateLogHistory();
                    break;
                case DetailsList.Monitor:
                    EventAggregator.PublishOnUIThreadAsync(new MresPLayerMonitorOpenedEvent(Channel));
                    VideoPlayerViewModel.StartRemotePlayer();
                    break;
                case DetailsList.SdiOutput:
                    UpdateSdiSettings();
                    break;
                case DetailsList.CameraClipList:
                    UpdateCameraList();
                    break;
            }
        }

        /// <summary>
        /// Each clip state name has its "RSC_CLIP_" prefix cut off before joining, so a state named
        /// RSC_CLIP_X is shown as X.
        /// </summary>
        private string GetClipListEmptyMessage()
        {
            if (IsClipListEmpty == false)
            {
                return string.Empty;
            }

            if (!_clipStates.Any())
            {
                return "Please select any clip state above to find clips.";
            }

            List<string> stateStrings = _clipStates
                .Select(clipState => clipState.ToString().Substring("RSC_CLIP_".Length)) // states without the prefix
                .ToList();

            string statesString = string.Join(", ", stateStrings);

            return string.Format("No {0} clips found.", statesString);
        }

        /// <summary>
        /// Fixed grid heights for the page sizes 1, 5, 10 and 20. Any other size gets the fallback
        /// height.
        /// </summary>
        private int GetDataGridFixedHeight(uint pageSize)
        {
            switch (pageSize)
            {
                case 1:
                    return 36;
                case 5:
                    return 113;
                case 10:
                    return 208;
                case 20:
                    return 398;
                default:
                    return 110;
            }
        }

        /// <summary>
        /// Prefers the entry with the exact frame position and otherwise takes the newest.
        /// calendarTimecodes must hold at least one entry, because Last throws on an empty list.
        /// </summary>
        private MresTimecode GetInitialSelectedTimecodeForCalendar(ulong framePosition,
            List<MresTimecode> calendarTimecodes)
        {
            MresTimecode firstSelectedDate = calendarTimecodes.FirstOrDefault(x => x.FramePosition == framePosition)
                                             ?? calendarTimecodes.Last();

            return firstSelectedDate;
        }

        /// <summary>
        /// The selected timecode must carry a date, since its Value is read. Only an explicit true
        /// from the modal dialog accepts the choice. Cancel or close returns a default timecode
        /// built from the current frame.
        /// </summary>
        private MresTimecode ShowTimecodeCalendarViewModel(MresTimecode selectedTimecode, List<MresTimecode> timecodes,
            TimecodeKind timecodeKind)
        {
            var timecodeCalendarViewModel =
                new TimecodeCalendarViewModel(timecodes, selectedTimecode.TimecodeDate.Value, timecodeKind);
            bool? isDialogOk = _windowManager.ShowDialog(timecodeCalendarViewModel);

            if (isDialogOk.HasValue && isDialogOk.Value == true)
            {
                return timecodeCalendarViewModel.SelectedTimecode;
            }

            return TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
        }
        
        /// <summary>
        /// Skips the work when the In text matches the last one handled. Repeated calls for the
        /// same text then do not re-query the recorder or reset the calendar choice.
        /// </summary>
        private void SelectFramePositionForInTimecode()
        {
            if (_lastAskedInTimecode != null && _lastAskedInTimecode.Text == InTimecode.Text)
            {
                return;
            }

            _lastAskedInTimecode = InTimecode;

            CanShowCalendarForInTimecode = false;
            var recordingNowDate = new DateTime?(DateTime.Now);

            InTimecodesAvailable = GetTimecodeAvailableListOrderedByDate(InTimecode);

            if (IsOutTimecodeValid)
            {
                // We are using out timecode to search the range
                // => Remove any In date available AFTER the Out framePosition
                InTimecodesAvailable = new List<MresTimecode>(InTimecodesAvailable.Where(x => x.FramePosition < OutTimecode.FramePosition));

                // Among In candidates before the Out position, the newest is applied, and the
                // calendar is offered only when there is more than one.
                if (InTimecodesAvailable.Any())
                {
                    ApplyMresTimecodeToInTimecode(new MresTimecode(
                        InTimecode,
                        InTimecodesAvailable.Last().TimecodeDate,
                        InTimecodesAvailable.Last().FramePosition));

                    // Multiple In tc available => Show calendar
                    if (InTimecodesAvailable.Count > 1)
                    {
                        CanShowCalendarForInTimecode = true;
                    }
                }
                else
                {
                    // No In candidate exists before Out. Equal In and Out are rejected and the In
                    // is reset to the current frame's default.
                    if (IsInAndOutTimecodeEqual())
                    {
                        ShowErrorInAndOutTimecodeCannotBeEqual();
                        ApplyMresTimecodeToInTimecode(TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo));
                    }
                    else if (IsFramePositionInMostRecentTimecodeRange(OutTimecode.FramePosition) &&
                        IsTimecodeTodayInTheFuture(InTimecode))
                    {
                        // Both in and out timecodes are in the "current" timecode break
                        // But the in timecode is less than the out timecode (in time)
                        // => Set the In date to the day before the current day
            
                        var inDate = InTimecode.AbsoluteFrameCount > OutTimecode.AbsoluteFrameCount // Does midnight "pass" between them
                            ? OutTimecode.TimecodeDate.Value.AddDays(-1)    // Yes, midnight is passed => use previous day
                            : OutTimecode.TimecodeDate.Value;               // No, midnight does not pass
                    
                        // Example: In 23:50:00 and Out 00:10:00 with Out dated day D. The In frame
                        // count is larger, so the In is dated D minus one day at its frame
                        // position relative to the current timecode.
                        ulong inFramePosition = CalculateFramePositionFromCurrentTimecode(InTimecode);
                        ApplyMresTimecodeToInTimecode(new MresTimecode(InTimecode, inDate, inFramePosition));
                    }
                    else
                    {
                        // We could not find any In timecode matching the Out timecode
                        ApplyMresTimecodeToInTimecode(TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo));
                        ShowErrorTimecodeIsNotAvailable();
                    }
                }
            }
            else // We have no out timecode
            {
                // We are on the most recent timecode range
                // => Set the In date to today
                if (IsTimecodeTodayInTheFuture(InTimecode))
                {
                    // The In has not yet occurred today, so it is dated now at a frame position
                    // computed from the current timecode.
                    ulong registeredInFramePosition = CalculateFramePositionFromCurrentTimecode(InTimecode);

                    var currentInTimecode = new MresTimecode(InTimecode, recordingNowDate, registeredInFramePosition);
                    ApplyMresTimecodeToInTimecode(currentInTimecode);

                    // When older candidates also exist and nothing is recording, today's candidate
                    // is added to them so the calendar can choose between them.
                    if (InTimecodesAvailable.Any() && !IsRecording)
                    {
                        InTimecodesAvailable.Add(currentInTimecode);

                        // Multiple In tc available => Show calendar
                        CanShowCalendarForInTimecode = true;
                    }
                }
                else if (InTimecodesAvailable.Any())
                {
                    // Applies the newest available date and frame position. The calendar is
                    // offered only for more than one candidate and only while not recording.
                    ApplyMresTimecodeToInTimecode(new MresTimecode(InTimecode, InTimecodesAvailable.Last().TimecodeDate,
                        InTimecodesAvailable.Last().FramePosition));

                    if (InTimecodesAvailable.Count > 1 && !IsRecording)
                    {
                        CanShowCalendarForInTimecode = true;
                    }
                }
                else
                {
                    // With no candidates at all, the neighbouring frames are tried next. If one
                    // exists it has already been applied as the In, so nothing else is done.
                    if (IsPreviousOrNextFrameOfInTimecodeAvailable())
                    {
                        // previous or next was found and applied to that timecode
                        return;
                    }

                    ulong registeredInFramePosition = CalculateFramePositionFromCurrentTimecode(InTimecode);

                    // The last fallback dates the In one day after the current frame's local date,
                    // at a frame position computed from the current timecode.
                    var tcD = DateTimeHelper.ConvertToLocalDateTime(CurrentFrameInfo.timestamp).AddDays(1);

                    var previousTc = new MresTimecode(InTimecode, tcD, registeredInFramePosition);
                    ApplyMresTimecodeToInTimecode(previousTc);
                }
            }
        }

        /// <summary>
        /// Returns the raw response without checking its response code; callers must check it.
        /// </summary>
        private GetFrameInfoArrayResponse GetFrameInfoArrayForTimecode(MresTimecode timecode)
        {
            GetFrameInfoArrayForTimecode request = CreateRequestGetFrameInfoArrayForTimecode(timecode);
            var response = _loopRecorderSoap.GetFrameInfoArrayForTimecode(request);
            return response;
        }

        private bool IsFramePositionInMostRecentTimecodeRange(ulong framePosition)
        {
            // The range is fetched from the recorder on every call.
            var quickTimecodeRangeForMostRecentTimecodeBreak = GetMostRecentTimecodeRange();
            // Only the in-point of the newest break is checked; if no range was returned the
            // position is treated as outside it.
            return quickTimecodeRangeForMostRecentTimecodeBreak != null &&
                   framePosition >= quickTimecodeRangeForMostRecentTimecodeBreak.InFramePosition;
        }

        /// <summary>
        /// Page 0 with a page size of 1 is taken as the newest timecode break.
        /// </summary>
        private TimecodeRange GetMostRecentTimecodeRange()
        {
            return GetTimecodeRange(0);
        }

        /// <summary>
        /// Each call fetches one range by page index. It returns null for a non-OK code or an empty
        /// page, so callers must handle null.
        /// </summary>
        private TimecodeRange GetTimecodeRange(uint index)
        {
            var response = _loopRecorderSoap.GetTimecodeBreaksPage(new GetTimecodeBreaksPage {
                    pageSize = 1,
                    pageId = index
                });

            if (response.@base.code != ResponseCode.ResponseCodeOk || response.rangeArray == null ||
                !response.rangeArray.Any())
            {
                return null;
            }
        
            TimecodeRange timecodeRange;
            TimecodeHelper.CreateTimecodeRange(response.rangeArray[0], CurrentFrameInfo, 1, out timecodeRange);
            return timecodeRange;
        }

        private TimecodeRange GetOldestTimecodeRange()
        {
            // The oldest break is the last page, counted from TimecodeBreaksTotalCount.
            return GetTimecodeRange(TimecodeBreaksTotalCount - 1);
        }

        /// <summary>
        /// Asks the recorder which break contains the frame. It returns null unless the response is
        /// OK and has both an in-point and an out-point.
        /// </summary>
        private TimecodeRange GetTimecodeRangeForFrame(ulong frame)
        {

            var response = _loopRecorderSoap.GetTimecodeBreakForFrame(new GetTimecodeBreakForFrame{frame = frame});

            if (response.@base.code != ResponseCode.ResponseCodeOk || response.timecodeBreak?.@in == null || response.timecodeBreak.@out == null)
            {
                return null;
            }

            TimecodeRange timecodeRange;
            TimecodeHelper.CreateTimecodeRange(response.timecodeBreak, CurrentFrameInfo, 1, out timecodeRange);
            return timecodeRange;
        }

        /// <summary>
        /// The timecode is sent as its absolute frame count with valid set to true. The same null
        /// rules as the frame lookup apply to the reply.
        /// </summary>
        private TimecodeRange GetClosestTimecodeBreakForTimecode(MresTimecode timecode)
        {
            var response = _loopRecorderSoap.GetClosestTimecodeBreakForTimecode(new GetClosestTimecodeBreakForTimecode()
            {
                timecode = new Timecode
                {
                    dropFrame = timecode.DropFrame,
                    frameCount = (long)timecode.AbsoluteFrameCount,
                    frameRate = timecode.FrameRate,
                    valid = true,
                }
            });

            if (response.@base.code != ResponseCode.ResponseCodeOk || response.timecodeBreak?.@in == null || response.timecodeBreak.@out == null)
            {
                return null;
            }

            TimecodeRange timecodeRange;
            TimecodeHelper.CreateTimecodeRange(response.timecodeBreak, CurrentFrameInfo, 1, out timecodeRange);
            return timecodeRange;
        }

        /// <summary>
        /// The previous frame is tried first and the next frame only if that fails. The first match
        /// becomes the In timecode.
        /// </summary>
        private bool IsPreviousOrNextFrameOfInTimecodeAvailable()
        {
            MresTimecode tcAvailable = null;

            if (PreviousFrameExistsInMres(InTimecode, ref tcAvailable) ||
                NextFrameExistsInMres(InTimecode, ref tcAvailable))
            {
                ApplyMresTimecodeToInTimecode(tcAvailable);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same search as for the In timecode, but a match is applied to the Out timecode.
        /// </summary>
        private bool IsPreviousOrNextFrameOfOutTimecodeAvailable()
        {
            MresTimecode tcAvailable = null;

            if (PreviousFrameExistsInMres(OutTimecode, ref tcAvailable) ||
                NextFrameExistsInMres(OutTimecode, ref tcAvailable))
            {
                ApplyMresTimecodeToOutTimecode(tcAvailable);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Steps back one frame, or two units when the rate is above 31, and returns the newest
        /// available timecode for that earlier point. resultTimecode is left unchanged when nothing
        /// is found.
        /// </summary>
        private bool PreviousFrameExistsInMres(MresTimecode timecode, ref MresTimecode resultTimecode)
        {
            int oneFrame = 1;

            // If frameRate > 31 then unit must be in field not frames
            if (timecode.FrameRate > 31)
            {
                oneFrame *= 2;
            }

            MresTimecode earlierInTimecode = TimecodeHelper.GetPreviousTimecodeBy(timecode, oneFrame);
        
            var timecodeList =
                GetTimecodeAvailableListOrderedByDate(earlierInTimecode);
        
            if (!timecodeList.Any())
            {
                return false;
            }
        
            resultTimecode = timecodeList.Last();
            return true;
        }

        #endregion
    }
}
