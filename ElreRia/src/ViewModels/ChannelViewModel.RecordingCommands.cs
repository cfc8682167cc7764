/*
 * Drives recording on one channel of a remote loop recorder through its SOAP client: starting a
 * clip named by the channel's clip naming or by a wild naming, handing over seamlessly from the
 * running clip to a new one, stopping with a chosen or forced criteria, and stopping both clips of
 * a chunking pair. The start, stop and seamless actions mostly run their SOAP calls on new threads
 * and share state through CurrentRecordingClipId, _clipIdToBeUpdated, IsRecording,
 * IsWaitingForClipToStart and the pressed flags. The Can-prefixed properties read that state and
 * serve as Caliburn.Micro guards for the actions of the same name, so setters that change it raise
 * notifications for them. Event aggregator handlers re-query those guards and keep the record
 * profile list in step when profiles, namings, servers or the channel change elsewhere. Failures
 * are logged and reported through message boxes marshalled to the UI thread, through
 * notifications, or only through the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Caliburn.Micro;
using mResPlayerClient;
using mResUILibrary;
using mResUILibrary.Helpers;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using System.Windows.Media;
using System.ComponentModel;
using ElreRia.Properties;
using ElreRia.Model;
using Clipnaming = ElreRia.Model.Clipnaming;
using ElreRia.Model.Interfaces;
using System.Security.Cryptography;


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
        /// Solid green, built from the three bytes of RecorderStateHelper.Green taken as red, green
        /// and blue, while a chunked recording runs or chunking is preconfigured; otherwise the
        /// gradient from ColorUtils. The property has no setter and creates a new brush on each
        /// read, so bindings only pick up a change when it is notified.
        /// </summary>
        public Brush ChunkingBackgroundColor
        {
            get
            {
                if (IsRecordingInChunkingMode || ChunkingMode == ChunkingMode.Preconfigured)
                    return new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Green[0], RecorderStateHelper.Green[1],
                            RecorderStateHelper.Green[2]));
                return ColorUtils.GetChunkingBackgroundGradient();
            }
        }

        public string CameraAutoRecClipName { get; set; }

        public MresTimecode ChunkingInTimecode { get; set; }

        public String ChunkingClipIdSeamless { get; set; }


        /// <summary>
        /// The in point is locked once recording starts or a chunked recording runs, and whenever
        /// there is no in timecode to edit.
        /// </summary>
        public bool IsInTimecodeReadOnly
        {
            get { return IsRecording || InTimecode == null || IsRecordingInChunkingMode; }
        }

        /// <summary>
        /// Unlike the in point, the out point stays editable while a normal recording runs; it
        /// locks once stop has been pressed, during a chunked recording, or when no out timecode
        /// exists.
        /// </summary>
        public bool IsOutTimecodeReadOnly
        {
            get { return OutTimecode == null || IsStopRecordingPressed || IsRecordingInChunkingMode; }
        }

        public bool IsClipDurationTimecodeReadOnly
        {
            
            // Same locks as the out point, plus preconfigured chunking mode, the same mode that
            // turns the chunking background green.
            get { return ClipDuration == null || IsStopRecordingPressed || IsRecordingInChunkingMode || ChunkingMode == ChunkingMode.Preconfigured; }
        }

        /// <summary>
        /// Guard for StartWildRecording. Unlike CanStartRecording it needs no valid clip naming and
        /// ignores chunking mode, but it needs at least one wild naming in the repository whose
        /// ToString is non-empty, so an empty repository disables it. The repository is queried on
        /// every read.
        /// </summary>
        public bool CanStartWildRecording
        {
            get
            {
                if (IsSoapCommunicationWithError)
                    return false;
                if (!string.IsNullOrEmpty(CurrentRecordingClipId))
                    return false;
                if (RecordProfile == null || RecordProfile.IsValid == false)
                    return false;
                if(IsStartRecordingVisible == false)
                    return false;
                return _wildRecordNamingRepository.GetEntities().Any(x=> string.IsNullOrEmpty(x.ToString()) == false);
            }
        }

        /// <summary>
        /// Stop is offered only while recording, before stop has been pressed, and once a
        /// non-default duration of the running clip is present both as text and as a value, so it
        /// stays disabled until that duration has been filled in.
        /// </summary>
        public bool CanStopRecording
        {
            get
            {
                if (IsSoapCommunicationWithError)
                    return false;
                if (IsStopRecordingPressed == true)
                    return false;
                if (string.IsNullOrEmpty(CurrentRecordingClipDurationString))
                    return false;
                if (CurrentRecordingClipDuration == null)
                    return false;
                if (CurrentRecordingClipDuration.IsDefault)
                    return false;
                if(IsStopRecordingVisible == false)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Needs the same running-clip conditions as CanStopRecording but is blocked by the
        /// seamless pressed flag instead of the stop flag, and also needs a valid record profile
        /// and clip naming because the handover creates a new clip.
        /// </summary>
        public bool CanStartSeamlessRecording
        {
            get
            {
                if (IsSoapCommunicationWithError)
                    return false;
                if (IsStartSeamlessRecordingPressed == true)
                    return false;
                if (string.IsNullOrEmpty(CurrentRecordingClipDurationString))
                    return false;
                if (CurrentRecordingClipDuration == null)
                    return false;
                if (CurrentRecordingClipDuration.IsDefault)
                    return false;
                if (IsStopRecordingVisible == false)
                    return false;
                if (RecordProfile == null || RecordProfile.IsValid == false)
                    return false;
                if (Channel.Clipnaming == null || Channel.Clipnaming.IsValid == false)
                    return false;
                return true;
            }
        }

        private bool _isDemo;
        public bool IsDemo
        {
            get { return _isDemo;}
            // The equality check keeps bindings from being notified when nothing changed; the
            // other setters here follow the same pattern.
            set
            {
                if (value == _isDemo)
                    return;

                _isDemo = value;
                NotifyOfPropertyChange(()=>IsDemo);
            }
        }
        
        /// <summary>
        /// Start and stop visibility are exact opposites, both driven only by IsRecording.
        /// </summary>
        public bool IsStartRecordingVisible
        {
            get { return !IsRecording; }
        }
        
        public bool IsStopRecordingVisible
        {
            get { return IsRecording; }
        }

        public string ClipWarnings
        {
            get { return _clipWarnings; }
            set
            {
                if (value == _clipWarnings)
                    return;

                _clipWarnings = value;
                NotifyOfPropertyChange(()=>ClipWarnings);
            }
        }

        private bool _clipHasWarnings;
        public bool ClipHasWarnings
        {
            get { return _clipHasWarnings; }
            set
            {
                if (value == _clipHasWarnings)
                    return;

                _clipHasWarnings = value;
                NotifyOfPropertyChange(() => ClipHasWarnings);
            }
        }

        /// <summary>
        /// A null clip gives a fixed message; otherwise its warnings are joined by
        /// GetClipWarningMessage, so a clip with no warnings shows a warning with empty text.
        /// </summary>
        public void ShowWarnings(IClip clip)
        {
            if (clip == null)
            {
                MessageBoxHelper.ShowWarning("Clip information not found");
                return;
            }
            MessageBoxHelper.ShowWarning(GetClipWarningMessage(clip.Warnings.ToArray()));
        }

        public void OpenClipDetails(IClip clip)
        {
            // Details are fetched by the clip's id and name and shown modally through the window
            // manager.
            var clipDetails = GetClipDetails(clip.Id, clip.Name, false);
            var viewModel = new ClipDetailsViewModel(clipDetails);
            _windowManager.ShowDialog(viewModel);
        }
        
        public IEventAggregator EventAggregator { get; set; }

        public BindableCollection<RecordProfile> RecordProfiles
        {
            get { return _recordProfiles; }
            // Replacing the whole collection raises a change; the event handlers below add to and
            // remove from the current instance in place, which BindableCollection reports by
            // itself.
            set
            {
                if (Equals(value, _recordProfiles))
                    return;
                _recordProfiles = value;
                NotifyOfPropertyChange(() => RecordProfiles);
            }
        }

        private bool _isSoapCommunicationWithError;
        /// <summary>
        /// Only this class sets it. Each start, stop and seamless guard checks it first, so the
        /// setter raises notifications for all of them and for the expand, collapse and record-stop
        /// state, letting Caliburn.Micro re-query which actions are enabled.
        /// </summary>
        public bool IsSoapCommunicationWithError
        {
            get { return _isSoapCommunicationWithError;}
            private set
            {
                if (value==_isSoapCommunicationWithError)
                    return;

                _isSoapCommunicationWithError = value; 
                NotifyOfPropertyChange(()=>IsSoapCommunicationWithError);
                NotifyOfPropertyChange(()=>IsExpandAvailable);
                NotifyOfPropertyChange(()=>IsCollapseAvailable);
                NotifyOfPropertyChange(()=>ShowRecordStopButtton);
                NotifyOfPropertyChange(()=>CanStartRecording);
                NotifyOfPropertyChange(()=>CanStartSeamlessRecording);
                NotifyOfPropertyChange(()=>CanStopRecording);
                NotifyOfPropertyChange(()=>CanStartWildRecording);
            }
        }

        public string SoapCommunicationErrorMessage
        {
            get { return "Unable to connect with this channel. Please review the channel configuration."; }
        }

        private Channel _channel;
        public Channel Channel
        {
            get { return _channel; }
            // Name and RecordProfile depend on the channel, so they are notified too, and
            // ConvertServerAddressToIPv4 runs after the field is set so it works on the new
            // channel.
            set
            {
                if (Equals(value, _channel)) return;
                _channel = value;
                NotifyOfPropertyChange(()=>Channel);
                NotifyOfPropertyChange(()=>Name);
                NotifyOfPropertyChange(()=>RecordProfile);
                ConvertServerAddressToIPv4();
            }
        }

       
        public string Name
        {
            get { return Channel.Name; }
        }

        public string CurrentTimecodeString
        {
            get
            {
                // Shows a dashed placeholder in timecode layout until frame info exists with
                // non-empty timecode text.
                if (CurrentFrameInfo == null || string.IsNullOrEmpty(CurrentFrameInfo.timecode.text))
                    return "--:--:--:--";

                return CurrentFrameInfo.timecode.ToFriendlyString();
            }
        }
        
        public string SoapAddress
        {
            get { return "http://" + IpConvertedServerAddress + ":" + ChannelHelper.GetPortFromChannelNumber(Channel) + "/looprecordersoap" ; }
        }
        
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected;}
            set
            {
                if (value==_isSelected)
                    return;

                _isSelected = value; 
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// Force-stops both clips of a chunking pair, the seamless one first and then the current
        /// one, on the calling thread. Both calls share one try block, so if the first throws the
        /// second is not attempted, and the error is logged and shown.
        /// </summary>
        public void StopChunking()
        {
            try
            {
                Logger.Info(String.Format("Channel {0} - Stopping Chunking Active Clip Id: {1}", Name,
                    CurrentRecordingClipId));
                Logger.Info(String.Format("Channel {0} - Stopping Chunking Seamless Clip Id: {1}", Name,
                    ChunkingClipIdSeamless));

                ExecuteStopRecording(new CriteriaForceStop(), ChunkingClipIdSeamless);
                ExecuteStopRecording(new CriteriaForceStop(), CurrentRecordingClipId);
            }
            catch (Exception ex)
            {
                var messageForLog = string.Format("Channel {0} - Error when stopping Chunking: {1}", Name, ex.Message);
                Logger.Error(messageForLog);
                MessageBoxHelper.ShowError(messageForLog);
            }
        }

        /// <summary>
        /// Order matters: the camera prompt comes first, a chunked recording is then handled
        /// entirely by StopChunking, and only a normal recording reaches GetStopCondition, whose
        /// false result cancels the stop. The SOAP stop runs on a new thread so the caller is not
        /// blocked, and only the criteria is passed on.
        /// </summary>
        public void StopRecording()
        {
            if (CurrentRecordingClipIsFromCamera && PromptStopRecordingFromCamera() == false)
                return;

            if (IsRecordingInChunkingMode)
            {
                if (!PromptStopChunkingRecording())
                    return;
                StopChunking();
                return;
            }

            Criteria stopCriteria;
            MresTimecode stopTimecode;
            var isStopConditionSet = GetStopCondition(out stopCriteria, out stopTimecode);
            if (!isStopConditionSet)
                return;

            var thread = new Thread(() => ExecuteStopRecordingOfCurrentClip(stopCriteria));
            thread.Start();
        }
        
        public void ForceStopRecording()
        {
            // Skips both prompts and the stop condition and always stops with a force-stop
            // criteria on a new thread.
            Criteria stopCriteria = new CriteriaForceStop();
            var thread = new Thread(() => ExecuteStopRecordingOfCurrentClip(stopCriteria));
            thread.Start();
        }
       
        public void StartRecording()
        {
            // ExecuteStartRecording blocks on SOAP calls, so it runs on its own thread; that is
            // why it marshals its message boxes with Execute.OnUIThread.
            var thread = new Thread(ExecuteStartRecording);
            thread.Start();
        }

        /// <summary>
        /// Guard for StartRecording. Start stays disabled while any CurrentRecordingClipId is held,
        /// and also while chunking recording mode is selected, which neither the wild nor the
        /// seamless guard checks.
        /// </summary>
        public bool CanStartRecording
        {
            get
            {
                if (IsSoapCommunicationWithError)
                    return false;
                if (!string.IsNullOrEmpty(CurrentRecordingClipId))
                    return false;
                if (RecordProfile == null || RecordProfile.IsValid == false)
                    return false;
                if(IsStartRecordingVisible == false)
                    return false;
                if (Channel.Clipnaming == null || Channel.Clipnaming.IsValid == false)
                    return false;
                if (ChunkingMode == ChunkingMode.ChunkingRecording)
                    return false;
                return true;
            }
        }

        public string CheckProfile()
        {
            // Without a SOAP client there is nothing to ask; the empty string is also what callers
            // get after an exception.
            if (_loopRecorderSoap == null) return "";
            
            try
            {
                List<CheckInAafAction> checkInAafActions ;
                // Builds a clip description named TestClipName with a timecode from
                // MinimumChunkingDurationInSeconds and returns the text of the server's validation
                // of it.
                var tcFForProfileCheck = new MresTimecode((ushort)MinimumChunkingDurationInSeconds,false);
                var xmlForNewClip = CreateXmlForNewClip("TestClipName", tcFForProfileCheck, out checkInAafActions, true);

                return GetResponseFromValidateClip(xmlForNewClip);
            }
            catch (Exception ex)
            {
               // Reported as a notification tagged with the channel name rather than a message
               // box, after which the method returns an empty string.
               NotificationManager.Instance.ShowErrorNotification("Error while checking Recording Profile: " + ex.Message, NotificationSource.Clip, Channel.Name);
            }

            return "";
           
        }

        public void ExecuteStartRecording()
        {
            try
            {
                // In camera auto-record modes On and Recording the start goes to
                // StartNextCameraRecording, and none of the flags below are set.
                if (this.CameraAutoRecMode == CameraAutoRecMode.On || this.CameraAutoRecMode == CameraAutoRecMode.Recording)
                {
                    StartNextCameraRecording();
                    return;  
                }

                // Both flags go up before any SOAP call so the UI shows the pending start at once;
                // each failure path below calls ResetStateAfterFailedRecording.
                IsRecording = true;
                IsWaitingForClipToStart = true;

                MresTimecode timecode;
                // The returned frame position is where ClipCreationStart begins the clip, and the
                // timecode is written into the clip description.
                var startClipFramePosition = GetStartClipFramePosition(out timecode);

                List<CheckInAafAction> checkInAafActions;

                // The remote path from the channel's clip naming also yields the human-readable
                // name shown for the clip.
                var remoteFileCreatioPath = GetClipnamingFilename();
                var clipName = NamingHelper.GetHumanReadableClipName(remoteFileCreatioPath);

                if (RecordProfile == null)
                {
                    Execute.OnUIThread(() => MessageBoxHelper.ShowError("Please select a valid recording profile"));
                    ResetStateAfterFailedRecording();
                    return;
                }
               
                var xmlForNewClip = CreateXmlForNewClip(remoteFileCreatioPath, timecode, out checkInAafActions);

                
                var response = GetResponseFromClipCreationRequest(xmlForNewClip, remoteFileCreatioPath, clipName);
                // From here the clip exists on the server, and the following calls refer to it by
                // this id.
                CurrentRecordingClipId = response.clipId;
                CurrentRecordingClipName = clipName;
                
                if (response.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId,"Error while creating clip with Id", response.@base);
                    ResetStateAfterFailedRecording();
                    return;
                }
                
                // Second step: tells the server to begin capturing the created clip at the chosen
                // frame.
                var creationStart = GetClipCreationStart(CurrentRecordingClipId, startClipFramePosition);
                var clipCreationStartResponse = _loopRecorderSoap.ClipCreationStart(creationStart);

                if (clipCreationStartResponse.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error starting clip with Id", clipCreationStartResponse.@base);
                    CurrentRecordingClipId = null;
                    ResetStateAfterFailedRecording();
                    return;
                }
                
                var clipInfo2 = new ClipCreationClipInfo2
                {
                    clipId = CurrentRecordingClipId
                };
                // Third step: the clip error code from the clip info query decides whether the
                // start counts as successful.
                var getClipInfoResponse = _loopRecorderSoap.ClipCreationClipInfo2(clipInfo2);
                if (getClipInfoResponse.clipErrorCode != ClipError.ClipErrorNoError)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error getting clip info with Id", getClipInfoResponse.clipErrorCode, getClipInfoResponse.clipErrorMsg);
                    ResetStateAfterFailedRecording();
                }
                else
                {
                    Logger.Info(string.Format("Channel {0} - Clip with Id " + CurrentRecordingClipId + " started with success!", Name));

                    // Only a fully started clip sets _clipIdToBeUpdated and
                    // IsUpdateCounterTypesNeeded and has its check-in actions stored under its id;
                    // _isRecordingWildcard false tells it apart from a wild clip, whose path sets
                    // it true.
                    _clipIdToBeUpdated = CurrentRecordingClipId;
                    IsUpdateCounterTypesNeeded = true;
                    AddCheckInAafActionsToDatabase(checkInAafActions,CurrentRecordingClipId);
                    _isRecordingWildcard = false;
                }
                
                
            }
            catch (Exception ex)
            {
                // Any exception, including one from a SOAP call, resets state first, then is
                // logged and shown on the UI thread because this runs on a worker thread.
                ResetStateAfterFailedRecording();
                var errorMessage = string.Format("Channel {0} - Error while creating clip: {1}", Name, ex.Message);
                Logger.Error(errorMessage);

                Execute.OnUIThread(() => MessageBoxHelper.ShowError(errorMessage));
            }
        }

        /// <summary>
        /// Joins warnings with a period and two line breaks between them, so "Low disk" and "No
        /// audio" give "Low disk.", a blank line, then "No audio". A single warning is returned as
        /// is, and an empty array gives an empty string.
        /// </summary>
        private string GetClipWarningMessage(string[] warningList)
        {
            if (warningList.Count() == 1)
            {
                return warningList[0];
            }

            string message = "";
            bool isFirstMessageDone = false;
            foreach (var s in warningList)
            {
                if (isFirstMessageDone)
                {
                    message += ".\n\n";
                }
                else
                {
                    isFirstMessageDone = true;
                }
                message += s;
            }
            return message;
        }

        /// <summary>
        /// The actions are built with the clip description before the server assigns an id, so each
        /// is stamped with the id here just before storing; a null or empty list stores nothing.
        /// </summary>
        private void AddCheckInAafActionsToDatabase(List<CheckInAafAction> checkInAafActions, string clipId)
        {
            if (checkInAafActions == null || checkInAafActions.Any() == false) return;
            foreach (var checkInAafAction in checkInAafActions)
                checkInAafAction.ClipId = clipId;
            _checkInAafManager.AddCheckInActionsToDatabase(checkInAafActions);
        }

        public void StartSeamlessRecording()
        {
            Criteria stopCriteria;
            MresTimecode stopTimecode;
            // A false result from GetStopCondition cancels the handover before any thread is
            // started.
            var isStopConditionSet = GetStopCondition(out stopCriteria, out stopTimecode);
            if (!isStopConditionSet)
                return;

            // A seamless handover needs a defined frame to switch at, so an open-ended force stop
            // is replaced by the in point's frame plus the clip duration; for example, an in point
            // at frame 1000 and a 250-frame duration give frame 1250. The handover timecode is
            // rebuilt from the frame counts with the current frame rate and drop-frame flag.
            if (stopCriteria is CriteriaForceStop)
            {
                stopCriteria =
                    new CriteriaFrameAbsolute { frame = (InTimecode.FramePosition + CurrentRecordingClipDuration.AbsoluteFrameCount) };
                stopTimecode = new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate, (long)(InTimecode.AbsoluteFrameCount + CurrentRecordingClipDuration.AbsoluteFrameCount), (bool)CurrentFrameInfo.timecode.dropFrame);
            }

            var thread = new Thread(() => ExecuteSeamlessRecordingWithOverlap(stopCriteria, stopTimecode));
            thread.Start();
        }
        
        public void StartSeamlessRecordingAtTimecode(MresTimecode stopAndStartTimecode)
        {
            // Converts the given timecode through CalculateFramePositionFromCurrentTimecode and
            // runs the handover on the caller's thread, using the same timecode as both the stop
            // point and the start of the new clip.
            var framePosition = CalculateFramePositionFromCurrentTimecode(stopAndStartTimecode);
            Logger.Info("Frame position for channel " + Name + ": "+ framePosition.ToString());
            Criteria stopCriteria = new CriteriaFrameAbsolute { frame = framePosition };
            ExecuteSeamlessRecordingWithOverlap(stopCriteria, stopAndStartTimecode);
        }
        
        public void ExecuteSeamlessRecordingWithOverlap(Criteria stoppingCriteria, MresTimecode stopTimecode)
        {
            // The new clip's timecode comes from GetSeamlessTimecodeWithOverlap rather than the
            // stop timecode itself; the new clip id passed back is not used by this caller.
            var seamlessTimecode = GetSeamlessTimecodeWithOverlap(stopTimecode);
            Logger.Info("Seamless timecode for channel " + Name + ": " + seamlessTimecode.Text);
            string clipIdSeamless;
            ExecuteSeamlessRecording(stoppingCriteria, seamlessTimecode, out clipIdSeamless);
        }

        /// <summary>
        /// Creates the next clip on the server first, then asks in one request for the current clip
        /// to stop on the given criteria with the new clip chained to it. The pressed flags go up
        /// at once so the seamless and stop guards disable their actions, and
        /// isStopRecordingPressed lets a caller leave stop enabled. clipIdSeamless stays null
        /// unless the handover succeeds, in which case it carries the new clip's id.
        /// </summary>
        public void ExecuteSeamlessRecording(Criteria stoppingCriteria, MresTimecode stopAndStartTimecode, out string clipIdSeamless, bool isStopRecordingPressed = true)
        {
            try
            {
                clipIdSeamless = null;
                IsStartSeamlessRecordingPressed = true;
                IsStopRecordingPressed = isStopRecordingPressed;
                List<CheckInAafAction> checkInAafActions;
                
                var seamlessFilename = GetSeamlessFilename();
                var seamlessClipName = NamingHelper.GetHumanReadableClipName(seamlessFilename);

                var xmlForSeamlessClip = CreateXmlForNewClip(seamlessFilename, stopAndStartTimecode, out checkInAafActions);
                var responseSeamlessClip = GetResponseFromClipCreationRequest(xmlForSeamlessClip, seamlessFilename, seamlessClipName);

                // This is checked after the new clip has been requested, so without a current clip
                // the call returns with clipIdSeamless null.
                if (string.IsNullOrEmpty(CurrentRecordingClipId))
                {
                    Logger.Warn("Current Recording Clip Id is null. Ignoring ExecuteSeamlessRecording call");
                    return;
                }

                // A new clip that the server failed to create is checked before the handover, so
                // the current clip goes on recording and can still be stopped or handed over.
                if (responseSeamlessClip.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error getting clip info with Id", responseSeamlessClip.@base);
                    IsStartSeamlessRecordingPressed = false;
                    IsStopRecordingPressed = false;
                    return;
                }

                // Sends both clip ids in one request so the server can chain the new clip after
                // the current one.
                var clipCreationStopWithSeamlessDelay = new ClipCreationStopWithSeamlessDelay
                {
                    stopCriteria = stoppingCriteria,
                    clipId = CurrentRecordingClipId,
                    seamlessClip = responseSeamlessClip.clipId,
                    seamlessOverlapInSeconds = Settings.Default.SeamlessOverlap
                };

                var responseClipCreationStopWithSeamlessDelay =_loopRecorderSoap.ClipCreationStopWithSeamlessDelay(clipCreationStopWithSeamlessDelay);
                // If the server rejects the handover, recording is treated as over: IsRecording
                // and IsWaitingForClipToStart drop and no id is passed back.
                if (responseClipCreationStopWithSeamlessDelay.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error stopping seamless clip info with Id", responseClipCreationStopWithSeamlessDelay.@base);
                    IsRecording = false;
                    IsWaitingForClipToStart = false;
                    return;
                }

                Logger.Info(String.Format("Channel {0} - Seamless Clip with Id " + responseSeamlessClip.clipId + " started with success!", Name));
                // From here the new clip is the one tracked: the update flag is raised, its
                // check-in actions are stored under its id, and _clipIdToBeUpdated points at it.
                IsUpdateCounterTypesNeeded = true;
                AddCheckInAafActionsToDatabase(checkInAafActions, responseSeamlessClip.clipId);

                _clipIdToBeUpdated = responseSeamlessClip.clipId;
                clipIdSeamless = _clipIdToBeUpdated;
            }
            catch (Exception ex)
            {
                // An exception clears the recording state and the tracked id. The out parameter is
                // set again here because C# requires it to be assigned on every path that leaves
                // the method normally.
                IsRecording = false;
                IsWaitingForClipToStart = false;
                IsUpdateCounterTypesNeeded = false;
                _clipIdToBeUpdated = null;
                clipIdSeamless = null;

                string errorMessage = String.Format("Channel {0} - Error creating seamless clip {1}", Name, ex.Message);
                Logger.Error(errorMessage);

                Execute.OnUIThread(() => MessageBoxHelper.ShowError(errorMessage));
            }

        }

        public void StartWildRecording()
        {
            // Runs on a worker thread for the same reason as StartRecording, though the wild path
            // reports its errors only to the log.
            var thread = new Thread(ExecuteStartWildcardRecording);
            thread.Start();
        }

        /// <summary>
        /// Follows the same create, start and query steps as ExecuteStartRecording, but takes the
        /// name from the wild naming. It has no camera diversion and no profile check. Failures
        /// clear the two state flags, and a failed start also the clip id; errors are logged only,
        /// with no message box.
        /// </summary>
        public void ExecuteStartWildcardRecording()
        {
            try
            {
                IsRecording = true;
                IsWaitingForClipToStart = true;

                MresTimecode timecode;
                var startClipFramePosition = GetStartClipFramePosition(out timecode);


                List<CheckInAafAction> checkInAafActions;

                var remoteFileCreatioPath = GetWildcardFilename();
                var clipName = NamingHelper.GetHumanReadableClipName(remoteFileCreatioPath);

                var xmlForNewClip = CreateXmlForNewClip(remoteFileCreatioPath, timecode, out checkInAafActions);
                var response = GetResponseFromClipCreationRequest(xmlForNewClip, remoteFileCreatioPath, clipName);
                
                CurrentRecordingClipId = response.clipId;
                CurrentRecordingClipName = clipName;

                if (response.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error while creating clip with Id", response.@base);
                    IsRecording = false;
                    IsWaitingForClipToStart = false;
                    return;
                }
                
                var creationStart = GetClipCreationStart(CurrentRecordingClipId, startClipFramePosition);
                var clipCreationStartResponse = _loopRecorderSoap.ClipCreationStart(creationStart);
                
                if (clipCreationStartResponse.@base.code != ResponseCode.ResponseCodeOk)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error starting clip with Id", clipCreationStartResponse.@base);
                    CurrentRecordingClipId = null;
                    IsRecording = false;
                    IsWaitingForClipToStart = false;
                    return;
                }
                
                var clipInfo2 = new ClipCreationClipInfo2
                {
                    clipId = CurrentRecordingClipId
                };
                var getClipInfoResponse = _loopRecorderSoap.ClipCreationClipInfo2(clipInfo2);
                if (getClipInfoResponse.clipErrorCode != ClipError.ClipErrorNoError)
                {
                    Logger.LogErrorWhileStartingClip(CurrentRecordingClipId, "Error getting clip info with Id", getClipInfoResponse.clipErrorCode, getClipInfoResponse.clipErrorMsg);
                    IsRecording = false;
                    IsWaitingForClipToStart = false;

                }
                else
                {
                    Logger.Info(String.Format("Channel {0} - Clip with Id " + CurrentRecordingClipId + " started with success!",Name));

                    // Unlike the named path, _clipIdToBeUpdated and IsUpdateCounterTypesNeeded are
                    // left untouched; _isRecordingWildcard true marks the running clip as
                    // wild-named.
                    _isRecordingWildcard = true;
                    AddCheckInAafActionsToDatabase(checkInAafActions,CurrentRecordingClipId);
                }



            }
            catch (Exception ex)
            {
                IsRecording = false;
                IsWaitingForClipToStart = false;
                Logger.Error(String.Format("Channel {0} - Error creating wildcard clip {1}", Name, ex));
            }

        }
        /// <summary>
        /// IDataErrorInfo hook: WPF binding validation asks per property name, and ValidateInput
        /// returns the message, empty when valid. Error always returns empty, so no object-level
        /// error is shown.
        /// </summary>
        public string this[string columnName] { get { return ValidateInput(columnName); }}
        public string Error { get { return string.Empty; } }

        public void Dispose()
        {
            // Dispose(true) does the releasing, and SuppressFinalize tells the runtime that no
            // finalizer run is needed afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public Task HandleAsync(MresPLayerMonitorOpenedEvent message, CancellationToken cancellationToken)
        {
            //Do nothing for the current channel because this would cause an infinite loop.
            if (Channel.Id == message.Channel.Id)
                return Task.CompletedTask;
            
            //Hide monitor if it's active and another MonitorOpenedEvent was raised, as you can only have one monitor on, at all times.
            if (ShowDetails && DetailsList == DetailsList.Monitor)
                ShowDetails = false;
            return Task.CompletedTask;
        }

        public Task HandleAsync(ClipNamingIsValidUpdatedEvent message, CancellationToken cancellationToken)
        {
            // Only the validity of this channel's own clip naming matters; the guards that check
            // Channel.Clipnaming.IsValid are re-queried, along with RecordProfile.
            if (Channel.Clipnaming == null || Channel.Clipnaming.Id != message.ClipNaming.Id)
                return Task.CompletedTask;

            NotifyOfPropertyChange(()=>RecordProfile);
            NotifyOfPropertyChange(()=>CanStartRecording);
            NotifyOfPropertyChange(()=>CanStartSeamlessRecording);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityAddedEvent<RecordProfile> message, CancellationToken cancellationToken)
        {
            // The list instance stays the same, so no RecordProfiles notification is needed.
            RecordProfiles.Add(message.Entity);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityAddedEvent<Server> message, CancellationToken cancellationToken)
        {
            // Adding or deleting a server only re-reads the identification label.
            NotifyOfPropertyChange(() => ServerChannelIdentificationLabel);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityAddedEvent<WildRecordNaming> message, CancellationToken cancellationToken)
        {
            // The wild guard reads the repository on each query, so a notification is enough to
            // pick up added or removed namings.
            NotifyOfPropertyChange(() => CanStartWildRecording);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Clipnaming> message, CancellationToken cancellationToken)
        {
            // Not filtered by id: any deleted clip naming re-queries the start guards, which then
            // read the channel's current naming.
            NotifyOfPropertyChange(() => RecordProfile);
            NotifyOfPropertyChange(() => CanStartRecording);
            NotifyOfPropertyChange(() => CanStartSeamlessRecording);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<RecordProfile> message, CancellationToken cancellationToken)
        {
            // Matching is by Id, so the entity in the event does not have to be the same instance
            // as the one in the list.
            RecordProfiles.Remove(x => x.Id == message.Entity.Id);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Server> message, CancellationToken cancellationToken)
        {
            NotifyOfPropertyChange(() => ServerChannelIdentificationLabel);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<WildRecordNaming> message, CancellationToken cancellationToken)
        {
            NotifyOfPropertyChange(() => CanStartWildRecording);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<Channel> message, CancellationToken cancellationToken)
        {
            // Ignored unless it is this channel. A channel that is no longer visible is also
            // deselected, and the remaining notifications refresh everything derived from channel
            // settings.
            if (_channel.Id != message.Entity.Id)
                return Task.CompletedTask;

            NotifyOfPropertyChange(() => Name);
            NotifyOfPropertyChange(() => IsVisible);

            if (IsVisible == false)
                IsSelected = false;
            
            NotifyOfPropertyChange(() => RecordProfile);
            NotifyOfPropertyChange(() => CanStartRecording);
            NotifyOfPropertyChange(() => CanStartSeamlessRecording);
            NotifyOfPropertyChange(() => GradientBackgroundColor); 
            
            return Task.CompletedTask;
        }


    }
}
