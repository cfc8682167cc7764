/*
 * Sends audio routing and mute changes for this channel to the loop recorder over its SOAP client,
 * and holds the paging, recording-state and timecode-editing properties that the channel view
 * binds to. Each audio call builds a request, returns false if the response is null or anything
 * throws, and otherwise refreshes the SDI settings before returning true. Setting a page number
 * raises change notices for the matching navigation guards and then reloads that list. Setting a
 * page size resets the page to 1 and reloads. Recording-state setters raise notices for every flag
 * derived from them, and several also call UpdateRecorderState so the displayed state follows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using log4net;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using Window = System.Windows.Window;
using nsCoreState = ElreRia.LoopRecorderSOAP.nsCoreState;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, IChannelViewModel, IHandle<EntityAddedEvent<RecordProfile>>,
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
 #region Audio Settings

        /// <summary>
        /// Returns true only when the recorder answered and the SDI settings were refreshed.
        /// Passing clearChannelsFirst as true asks the recorder to clear all channels before
        /// applying this mapping.
        /// </summary>
        public bool SetAudioMapping(int audioChannelIndex, List<List<int>> audioTrackList, bool clearChannelsFirst)
        {
            // Turns the nested list into a jagged array, one inner array per entry in the same
            // order; for example [[0,1],[2]] becomes {{0,1},{2}}. This runs before the try block,
            // so a null outer list or a null inner list throws to the caller instead of returning
            // false.
            var outputTrackList = audioTrackList.Select(audioTracks => audioTracks.ToArray()).ToArray();

            var audioMappingOptions = new AudioMappingOptions
            {
                clearAllChannelsFirst = clearChannelsFirst
            };

            // Any exception from the SOAP call or from the refresh is swallowed and reported as
            // false, so callers cannot tell a transport failure from a null reply.
            try
            {
                // The int index is cast to uint without a range check. The multiviewer index sent
                // is whatever _multiviewerIndex holds when the call is made.
                var response = _loopRecorderSoap.SetAudioMapping(new LoopRecorderSOAP.SetAudioMapping
                {
                    audioChannel = (uint) audioChannelIndex,
                    audioMapping = outputTrackList,
                    options = audioMappingOptions,
                    multiviewerIndex = _multiviewerIndex
                });

                // A null reply counts as failure, and the SDI settings are left unrefreshed.
                if (response == null) return false;

                // The settings are read back only after the recorder accepted the change, so the
                // bound SDI state follows the device. Because this call sits inside the try, an
                // exception here also makes the method return false, even though the mapping was
                // already sent.
                UpdateSdiSettings();
                return true;
            }
            catch
            {
                return false;
            }
        }
 
        /// <summary>
        /// Routes one audio track to one output track of the given audio channel. It follows the
        /// same null-reply, exception and refresh rules as SetAudioMapping, but it takes uint
        /// indices, so no cast is needed.
        /// </summary>
        public bool SelectAudioTrackForOutput(uint audioChannelIndex, uint outputIndex, uint audioTrackIndex)
        {
            try
            {

                var response =
                    _loopRecorderSoap.SelectAudioTrackForOutput(new LoopRecorderSOAP.SelectAudioTrackForOutput
                    {
                        audioChannel = audioChannelIndex,
                        outputTrack = outputIndex,
                        audioTrack = audioTrackIndex,
                        multiviewerIndex = _multiviewerIndex
                    });

                if (response == null) return false;

                UpdateSdiSettings();
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// The reverse of SelectAudioTrackForOutput: detaches one audio track from one output track
        /// of the channel. On success it refreshes the SDI settings; on a null reply or any
        /// exception it returns false.
        /// </summary>
        public bool RemoveAudioTrackForOutput(uint audioChannelIndex, uint outputIndex, uint audioTrackIndex)
        {
            try
            {
                
                var response = _loopRecorderSoap.RemoveAudioTrackForOutput(new LoopRecorderSOAP.RemoveAudioTrackForOutput
                    {
                        audioChannel = audioChannelIndex,
                        outputTrack = outputIndex,
                        audioTrack = audioTrackIndex,
                        multiviewerIndex = _multiviewerIndex
                    });

                if (response == null) return false;

                UpdateSdiSettings();
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Mutes one track of an audio channel. The request carries only the channel and track
        /// indices, with no multiviewer index. As with the other audio calls, success triggers an
        /// SDI refresh and failure returns false.
        /// </summary>
        public bool MuteTrack(uint audioChannelIndex, uint audioTrackIndex)
        {
            try
            {
                

                var response = _loopRecorderSoap.MuteAudioChannel(new LoopRecorderSOAP.MuteAudioChannel
                {
                    audioChannel = audioChannelIndex,
                    audioTrack = audioTrackIndex
                });

                if (response == null) return false;

                UpdateSdiSettings();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Counterpart of MuteTrack with the same request fields and the same result rules.
        /// </summary>
        public bool UnmuteTrack(uint audioChannelIndex, uint audioTrackIndex)
        {
            try
            {
                

                var response = _loopRecorderSoap.UnmuteAudioChannel(new LoopRecorderSOAP.UnmuteAudioChannel
                {
                    audioChannel = audioChannelIndex,
                    audioTrack = audioTrackIndex
                });

                if (response == null) return false;

                UpdateSdiSettings();

                return true;
            }
            catch 
            {
                return false;
            }
        }

#endregion


        #region Page Controls

        /// <summary>
        /// False only on page 1. Page 0 still enables it.
        /// </summary>
        public bool CanGoToFirstPageClipList
        {
            get { return ClipListPageNumber != 1; }
        }

        /// <summary>
        /// True while at least one page follows. For example, page 3 of 3 gives 4 &lt;= 3, which is
        /// false, and page 2 of 3 gives true.
        /// </summary>
        public bool CanGoToNextPageClipList
        {
            get
            {
                return ClipListPageNumber + 1 <= ClipListTotalPages;
            }
        }

        /// <summary>
        /// False only on page 1. Unlike the timecode guard, it does not look at the total page
        /// count.
        /// </summary>
        public bool CanGoToPreviousPageClipList
        {
            get
            {
                return ClipListPageNumber - 1 != 0;
            }
        }

        /// <summary>
        /// With no pages (a total of 0), no page number enables this.
        /// </summary>
        public bool CanGoToLastPageClipList
        {
           
            get
            {
                return ClipListPageNumber < ClipListTotalPages;
            }
        }

        /// <summary>
        /// Also checks that history exists, so an empty history keeps First disabled even when the
        /// page number is not 1.
        /// </summary>
        public bool CanGoToFirstPageTimecodeHistory
        {

            get { return TimecodeHistoryPageNumber != 1 && TimecodeHistoryTotalPages != 0; }
        }

        public bool CanGoToNextPageTimecodeHistory
        {
            get
            {
                return TimecodeHistoryPageNumber + 1 <= TimecodeHistoryTotalPages;
            }
        }

        public bool CanGoToPreviousPageTimecodeHistory
        {
            get
            {
                // Needs a page before the current one and a non-empty history. For example, page 2
                // of 5 is true, while page 1 or a total of 0 is false.
                return TimecodeHistoryPageNumber - 1 > 0 && TimecodeHistoryTotalPages != 0;
            }
        }

        public bool CanGoToLastPageTimecodeHistory
        {

            get
            {
                return TimecodeHistoryPageNumber < TimecodeHistoryTotalPages;
            }
        }

        /// <summary>
        /// The current clip-list page, counted from 1. The CanGoTo* guards depend on it, which is
        /// why each is re-raised on change.
        /// </summary>
        public uint ClipListPageNumber
        {
            get
            {
                return _clipListPageNumber;
            }

            set
            {
                if (value == _clipListPageNumber) return;
                _clipListPageNumber = value;
                NotifyOfPropertyChange(() => ClipListPageNumber);
                NotifyOfPropertyChange(() => CanGoToPreviousPageClipList);
                NotifyOfPropertyChange(() => CanGoToNextPageClipList);
                NotifyOfPropertyChange(() => CanGoToLastPageClipList);
                NotifyOfPropertyChange(() => CanGoToFirstPageClipList);

                // Page 0 updates the guards without fetching anything. Any page above 0 reloads
                // the clip list.
                if (ClipListPageNumber > 0)
                    UpdateClipList(true);
            }
        }

        /// <summary>
        /// Changing the page size also changes the fixed grid height, so both are announced before
        /// paging resets.
        /// </summary>
        public uint ClipListPageSize
        {
            get
            {
                return _clipListPageSize;
            }
            set
            {
                if (value == _clipListPageSize) return;
                _clipListPageSize = value;

                NotifyOfPropertyChange(() => ClipListPageSize);
                NotifyOfPropertyChange(() => ClipListDataGridFixedHeight);

                // If the page was not already 1, this assignment already reloads the list through
                // the page setter.
                ClipListPageNumber = 1;
                // This explicit reload covers the case where the page was already 1. There the
                // page setter returns early and would not fetch rows for the new size. When the
                // page was not 1, the list is loaded twice.
                UpdateClipList(true);
            }
        }

        public uint LogInfoListPageSize
        {
            get
            {
                return _logInfoListPageSize;
            }
            set
            {
                if (value == _logInfoListPageSize) return;
                _logInfoListPageSize = value;

                NotifyOfPropertyChange(() => LogInfoListPageSize);
                NotifyOfPropertyChange(() => LogInfoListDataGridFixedHeight);

                // Same reset-then-reload order as the clip list. If the page was already 1, only
                // the explicit UpdateLogHistory call below fetches rows for the new size.
                LogInfoListPageNumber = 1;
                UpdateLogHistory();
            }
        }

        /// <summary>
        /// Backing value for the camera list's empty state and forward-navigation guards. It is set
        /// elsewhere after a camera list load.
        /// </summary>
        public uint CameraClipListTotalPages
        {
            get
            {
                return _cameraClipListTotalPages;
            }
            set
            {
                if (value == _cameraClipListTotalPages) return;
                _cameraClipListTotalPages = value;
                NotifyOfPropertyChange(() => CameraClipListTotalPages);
                NotifyOfPropertyChange(() => IsCameraClipListEmpty);
                NotifyOfPropertyChange(() => CameraClipListEmptyMessage);
                // Only Next and Last depend on the total. First and Previous read just the page
                // number, so they are not re-raised here.
                NotifyOfPropertyChange(() => CanGoToNextPageCameraClipList);
                NotifyOfPropertyChange(() => CanGoToLastPageCameraClipList);
            }
        }

        public uint CameraClipListPageNumber
        {
            get
            {
                return _cameraClipListPageNumber;
            }
            set
            {
                if (value == _cameraClipListPageNumber) return;
                _cameraClipListPageNumber = value;

                NotifyOfPropertyChange(() => CameraClipListPageNumber);
                NotifyOfPropertyChange(() => CanGoToPreviousPageCameraClipList);
                NotifyOfPropertyChange(() => CanGoToNextPageCameraClipList);
                NotifyOfPropertyChange(() => CanGoToLastPageCameraClipList);
                NotifyOfPropertyChange(() => CanGoToFirstPageCameraClipList);

                // As with the other lists, page 0 refreshes the guards but skips the fetch.
                if (CameraClipListPageNumber > 0)
                    UpdateCameraList();
            }
        }

        public uint CameraClipListPageSize
        {
            get
            {
                return _cameraClipListPageSize;
            }
            set
            {
                if (value == _cameraClipListPageSize) return;
                _cameraClipListPageSize = value;

                NotifyOfPropertyChange(() => CameraClipListPageSize);
                NotifyOfPropertyChange(() => CameraClipListDataGridFixedHeight);

                // Resets to the first page. UpdateCameraList then runs again below, so a page that
                // was already 1 still loads with the new size.
                CameraClipListPageNumber = 1;
                UpdateCameraList();
            }
        }

        /// <summary>
        /// The current log-history page. Its guards use LogInfoListTotalPages, which is not raised
        /// here.
        /// </summary>
        public uint LogInfoListPageNumber
        {
            get
            {
                return _logInfoListPageNumber;
            }
            set
            {
                if (value == _logInfoListPageNumber) return;
                _logInfoListPageNumber = value;

                NotifyOfPropertyChange(() => LogInfoListPageNumber);
                NotifyOfPropertyChange(() => CanGoToPreviousPageLogInfoList);
                NotifyOfPropertyChange(() => CanGoToNextPageLogInfoList);
                NotifyOfPropertyChange(() => CanGoToLastPageLogInfoList);
                NotifyOfPropertyChange(() => CanGoToFirstPageLogInfoList);

                if (LogInfoListPageNumber > 0)
                    UpdateLogHistory();
            }
        }

        /// <summary>
        /// The current timecode-history page. Its First and Previous guards also read the total, so
        /// those guards stay disabled while the history is empty.
        /// </summary>
        public uint TimecodeHistoryPageNumber
        {
            get
            {
                return _timecodeHistoryPageNumber;
            }
            set
            {
                if (value == _timecodeHistoryPageNumber) return;
                _timecodeHistoryPageNumber = value;

                NotifyOfPropertyChange(() => TimecodeHistoryPageNumber);
                NotifyOfPropertyChange(() => CanGoToPreviousPageTimecodeHistory);
                NotifyOfPropertyChange(() => CanGoToNextPageTimecodeHistory);
                NotifyOfPropertyChange(() => CanGoToLastPageTimecodeHistory);
                NotifyOfPropertyChange(() => CanGoToFirstPageTimecodeHistory);

                if (TimecodeHistoryPageNumber > 0)
                    UpdateTimecodeHistory();
            }
        }

        public uint TimecodeHistoryPageSize
        {
            get
            {
                return _timecodeHistoryPageSize;
            }
            set
            {
                if (value == _timecodeHistoryPageSize) return;
                _timecodeHistoryPageSize = value;

                NotifyOfPropertyChange(() => TimecodeHistoryPageSize);
                NotifyOfPropertyChange(() => TimecodeHistoryDataGridFixedHeight);

                // If the page was not 1, the page setter reloads the history first. The direct
                // call below then reloads it again, which also covers the case where the page was
                // already 1.
                TimecodeHistoryPageNumber = 1;
                UpdateTimecodeHistory();
            }
        }

        /// <summary>
        /// Exposed read-only. Only this class assigns it.
        /// </summary>
        public uint TimecodeBreaksTotalCount { get; private set; }

        public bool CanGoToFirstPageLogInfoList
        {
            get { return LogInfoListPageNumber != 1; }
        }

        public bool CanGoToNextPageLogInfoList
        {
            get
            {
                return LogInfoListPageNumber + 1 <= LogInfoListTotalPages;
            }
        }

        public bool CanGoToPreviousPageLogInfoList
        {
            get
            {
                return LogInfoListPageNumber - 1 != 0;
            }
        }

        public bool CanGoToLastPageLogInfoList
        {

            get
            {
                return LogInfoListPageNumber < LogInfoListTotalPages;
            }
        }

        /// <summary>
        /// Zero total pages is the only signal of an empty list. The row collection itself is not
        /// checked.
        /// </summary>
        public bool IsClipListEmpty
        {
            get
            {
                return ClipListTotalPages == 0;
            }
        }

        public bool CanGoToFirstPageCameraClipList
        {
            get { return CameraClipListPageNumber != 1; }
        }

        public bool CanGoToNextPageCameraClipList
        {
            get
            {
                return CameraClipListPageNumber + 1 <= CameraClipListTotalPages;
            }
        }

        public bool CanGoToPreviousPageCameraClipList
        {
            get
            {
                return CameraClipListPageNumber - 1 != 0;
            }
        }

        public bool CanGoToLastPageCameraClipList
        {

            get
            {
                return CameraClipListPageNumber < CameraClipListTotalPages;
            }
        }

        public bool IsCameraClipListEmpty
        {
            get
            {
                return CameraClipListTotalPages == 0;
            }
        }

        public bool IsLogInfoListEmpty
        {
            get
            {
                return LogInfoListTotalPages == 0;
            }
        }
        public bool IsTimecodeHistoryListEmpty
        {
            get
            {
                return TimecodeHistoryTotalPages == 0;
            }
        }

        /// <summary>
        /// Compares the two duration strings as text. The placeholder check stops two unset
        /// "--:--:--:--" values from counting as equal, so the tail is reported only when real
        /// recorded and total durations match.
        /// </summary>
        public bool IsEatingTail
        {
            get { return RecordedDuration == TotalDuration && RecordedDuration != "--:--:--:--"; }
        }

        /// <summary>
        /// Adds the overwrite warning line only while IsEatingTail holds.
        /// </summary>
        public string RecordedDurationTotalDurationTooltip
        {
            get { return (IsEatingTail) ? "Duration recorded / Total duration\nmRes is currently overwriting the first frames on disk." : "Duration recorded / Total duration"; }
        }
        /// <summary>
        /// Creates a new brush on every read: orange while the tail is being overwritten, white
        /// otherwise. Each helper colour array is read as red, green and blue bytes at indices 0 to
        /// 2.
        /// </summary>
        public SolidColorBrush RecordedDurationTotalDurationColor
        {
            get {
                return (IsEatingTail) ? 
                    new SolidColorBrush(System.Windows.Media.Color.FromRgb(RecorderStateHelper.Orange[0], RecorderStateHelper.Orange[1], RecorderStateHelper.Orange[2])) : 
                    new SolidColorBrush(System.Windows.Media.Color.FromRgb(RecorderStateHelper.White[0], RecorderStateHelper.White[1], RecorderStateHelper.White[2])); }
        }

        /// <summary>
        /// Maps the selected details pane to its header. Any DetailsList value not listed here,
        /// including any added later, shows "Log History".
        /// </summary>
        public string DetailsTitle
        {
            get
            {
                switch (DetailsList)
                {
                    case DetailsList.ClipList:
                        return "Clip List";
                    case DetailsList.TimecodeHistoryPage:
                        return "Timecode History";
                    case DetailsList.Monitor:
                        return "Remote Player";
                    case DetailsList.SdiOutput:
                        return "Monitoring";
                    case DetailsList.CameraClipList:
                        return "Camera List";
                default:
                        return "Log History";
                }
            }
        }

        /// <summary>
        /// Replacing the collection raises a notice only when Equals reports a different value.
        /// Changes inside the same collection rely on BindableCollection's own notices.
        /// </summary>
        public BindableCollection<TimecodeRange> TimecodeHistoryPageList
        {
            get { return _timecodeHistoryPageList; }
            set
            {
                if (Equals(value, _timecodeHistoryPageList)) return;
                _timecodeHistoryPageList = value;
                NotifyOfPropertyChange(() => TimecodeHistoryPageList);
            }
        }

        #endregion
        #region Timecode Fields
        /// <summary>
        /// Each change of the editing flag re-runs validation. Leaving edit mode therefore checks
        /// the finished value, and IsClipDurationValid reads this flag directly.
        /// </summary>
        public bool IsClipDurationEditing
        {
            get { return _isClipDurationEditing; }
            set
            {
                if (value == _isClipDurationEditing) return;
                _isClipDurationEditing = value;
                NotifyOfPropertyChange(() => IsClipDurationEditing);
                ValidateClipDuration();
            }
        }
        /// <summary>
        /// Toggling edit mode re-runs the out-timecode validation. IsOutTimecodeValid stays false
        /// while this flag is set.
        /// </summary>
        public bool IsOutTimecodeEditing
        {
            get { return _isOutTimecodeEditing; }
            set
            {
                if (value == _isOutTimecodeEditing) return;
                _isOutTimecodeEditing = value;
                NotifyOfPropertyChange(() => IsOutTimecodeEditing);
                ValidateOutTimecode();
            }
        }
        /// <summary>
        /// Revalidates the in timecode on every toggle. Unlike the out and duration checks,
        /// IsInTimecodeValid does not read this editing flag.
        /// </summary>
        public bool IsInTimecodeEditing
        {
            get { return _isInTimecodeEditing; }
            set
            {
                if (value == _isInTimecodeEditing) return;
                _isInTimecodeEditing = value;
                NotifyOfPropertyChange(() => IsInTimecodeEditing);
                ValidateInTimecode();
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// No equality check: every assignment raises the dependent notices and calls
        /// UpdateRecorderState, even for an unchanged value. RecorderState itself is never
        /// announced, so bindings to it are not told of changes.
        /// </summary>
        public nsCoreState RecorderState
        {
            get { return _recorderState; }
            private set
            {
                _recorderState = value;
                NotifyOfPropertyChange(() => ShowRecordStopButtton);
                NotifyOfPropertyChange(() => CanRecordCameraClip);
                NotifyOfPropertyChange(() => IsAutoRecOff);
                NotifyOfPropertyChange(() => CanAutoRecordCameraClip);
                NotifyOfPropertyChange(() => IsAutoRecEnabled);

                UpdateRecorderState();
            }
        }
        /// <summary>
        /// Also has no equality guard, so every assignment re-raises the read-only, stop,
        /// camera-record and auto-record flags that depend on it.
        /// </summary>
        public bool IsStopRecordingPressed
        {
            get { return _isStopRecordingPressed; }
            private set
            {
                _isStopRecordingPressed = value;
                NotifyOfPropertyChange(() => IsStopRecordingPressed);
                NotifyOfPropertyChange(() => IsOutTimecodeReadOnly);
                NotifyOfPropertyChange(()=>IsClipDurationTimecodeReadOnly);
                NotifyOfPropertyChange(() => CanStopRecording);
                NotifyOfPropertyChange(() => CanRecordCameraClip);
                NotifyOfPropertyChange(() => IsAutoRecOff);
                NotifyOfPropertyChange(() => CanAutoRecordCameraClip);
                NotifyOfPropertyChange(() => IsAutoRecEnabled);
            }
        }
        /// <summary>
        /// Unlike the stop flag, repeating the same value is ignored. Only a real change re-raises
        /// the seamless and camera/auto-record guards.
        /// </summary>
        public bool IsStartSeamlessRecordingPressed
        {
            get { return _isStartSeamlessRecordingPressed; }
            private set
            {
                if (value == _isStartSeamlessRecordingPressed) return;
                _isStartSeamlessRecordingPressed = value;
                NotifyOfPropertyChange(() => IsStartSeamlessRecordingPressed);
                NotifyOfPropertyChange(() => CanStartSeamlessRecording);
                NotifyOfPropertyChange(() => CanRecordCameraClip);
                NotifyOfPropertyChange(() => IsAutoRecOff);
                NotifyOfPropertyChange(() => CanAutoRecordCameraClip);
                NotifyOfPropertyChange(() => IsAutoRecEnabled);
            }
        }
        public bool IsInTimecodeValid
        {
            // True for any non-null, non-default in timecode, whether or not it is being edited.
            get { return InTimecode != null && !InTimecode.IsDefault; }
        }
        public bool IsClipDurationValid
        {
            // A duration counts as valid only when present, not default and not being edited.
            get { return ClipDuration != null && !IsClipDurationEditing && !ClipDuration.IsDefault; }
        }
        public bool IsOutTimecodeValid
        {
            get { return OutTimecode != null && !IsOutTimecodeEditing && !OutTimecode.IsDefault; }
        }

        /// <summary>
        /// Each change refreshes the recorder state first. Only after that does it decide whether a
        /// preconfigured chunked recording should begin.
        /// </summary>
        public bool IsWaitingForClipToStart
        {
            get { return _isWaitingForClipToStart; }
            set
            {
                if (value == _isWaitingForClipToStart) return;
                _isWaitingForClipToStart = value;
                NotifyOfPropertyChange(() => IsWaitingForClipToStart);

                UpdateRecorderState();

                // Fires on the change to false while recording in Preconfigured mode, meaning the
                // awaited clip has started.
                if (!IsWaitingForClipToStart && IsRecording && ChunkingMode == ChunkingMode.Preconfigured)
                {
                    // The mode is switched before the chunk starts. A later true-then-false cycle
                    // then no longer matches Preconfigured and does not start another chunk.
                    ChunkingMode = ChunkingMode.ChunkingRecording;
                    StartNewChunkRecording();
                }
            }
        }
        /// <summary>
        /// Recording toggles the in-timecode read-only state, the start/stop button visibility and
        /// the seamless and chunking availability. All of these are re-raised before the recorder
        /// state is refreshed.
        /// </summary>
        public bool IsRecording
        {
            get { return _isRecording; }
            set
            {
                if (value == _isRecording) return;
                _isRecording = value;
                NotifyOfPropertyChange(() => IsRecording);
                NotifyOfPropertyChange(() => IsInTimecodeReadOnly);
                NotifyOfPropertyChange(() => IsStartRecordingVisible);
                NotifyOfPropertyChange(() => IsStopRecordingVisible);
                NotifyOfPropertyChange(() => IsSeamlessAvailable);
                NotifyOfPropertyChange(() => IsChunkingAvailable);
                NotifyOfPropertyChange(() => ChunkingButtonTooltip);

                UpdateRecorderState();
            }
        }
        /// <summary>
        /// The display text for the recorder state. Assigning the same string is ignored, so no
        /// notice is raised.
        /// </summary>
        public string FriendlyRecorderState
        {
            get
            {
                return _friendlyRecorderState;
            }
            set
            {
                if (value == _friendlyRecorderState)
                    return;

                _friendlyRecorderState = value;
                NotifyOfPropertyChange(() => FriendlyRecorderState);
            }
        }
        /// <summary>
        /// Repeating the same value is ignored, so a notice is raised only when the current clip
        /// switches between camera and non-camera.
        /// </summary>
        public bool CurrentRecordingClipIsFromCamera
        {
            get
            {
                return _currentRecordingClipIsFromCamera;
            }
            private set
            {
                if (value == _currentRecordingClipIsFromCamera)
                    return;

                _currentRecordingClipIsFromCamera = value;
                NotifyOfPropertyChange(() => CurrentRecordingClipIsFromCamera);
            }
        }

        public string LastCameraRecordingClipName
        {
            get
            {
                return _lastCameraRecordingClipName;
            }
            private set
            {
                if (value == _lastCameraRecordingClipName)
                    return;

                _lastCameraRecordingClipName = value;
                NotifyOfPropertyChange(() => LastCameraRecordingClipName);
            }
        }

        /// <summary>
        /// The two start-recording guards depend on the current clip id, so they are re-raised
        /// whenever it changes.
        /// </summary>
        public string CurrentRecordingClipId
        {
            get
            {
                return _currentRecordingClipId;
            }
            private set
            {
                if (value == _currentRecordingClipId)
                    return;

                _currentRecordingClipId = value;
                NotifyOfPropertyChange(() => CurrentRecordingClipId);
                NotifyOfPropertyChange(() => CanStartRecording);
                NotifyOfPropertyChange(() => CanStartWildRecording);
            }
        }
        /// <summary>
        /// Assigning an equal state is ignored and raises no notice.
        /// </summary>
        public ClipState CurrentRecordingClipState
        {
            get
            {
                return _currentRecordingClipState;
            }
            private set
            {
                if (value == _currentRecordingClipState) return;
                _currentRecordingClipState = value;
                NotifyOfPropertyChange(() => CurrentRecordingClipState);
            }
        }
        public string CurrentRecordingClipName
        {
            get
            {
                return _currentRecordingClipName;
            }
            private set
            {
                if (value == _currentRecordingClipName)
                    return;

                _currentRecordingClipName = value;
                NotifyOfPropertyChange(() => CurrentRecordingClipName);
            }
        }
        /// <summary>
        /// The speed is compared exactly as a double. Even an unchanged value re-raises the
        /// visibility notice, so the view re-queries GetIsCurrentRecordingSpeedVisible on every
        /// assignment.
        /// </summary>
        public double CurrentRecordingSpeed
        {
            get
            {
                return _currentRecordingSpeed;
            }
            private set
            {
                if (value == _currentRecordingSpeed)
                {
                    NotifyOfPropertyChange(() => IsCurrentRecordingSpeedVisible);
                    return;
                }

                _currentRecordingSpeed = value;
                NotifyOfPropertyChange(() => CurrentRecordingSpeed);
                NotifyOfPropertyChange(() => CurrentRecordingSpeedText);
                NotifyOfPropertyChange(() => CurrentRecordingSpeedTextColor);
                NotifyOfPropertyChange(() => IsCurrentRecordingSpeedVisible);
            }
        }
        public bool IsCurrentRecordingSpeedVisible
        {
          
            get
            {
                return GetIsCurrentRecordingSpeedVisible();
            }
        }

        /// <summary>
        /// Formats with two decimals using the current culture; for example 0.5 gives "0.50 x", and
        /// with a comma-decimal culture 1.25 gives "1,25 x".
        /// </summary>
        public string CurrentRecordingSpeedText
        {
            get
            {
                return CurrentRecordingSpeed.ToString("0.00") + " x";
            }
        }
        /// <summary>
        /// Exactly 0 shows white. Anything below 1, including negative values, shows orange. Values
        /// of 1 and above show green. For example, 0.75 is orange and 1.0 is green.
        /// </summary>
        public SolidColorBrush CurrentRecordingSpeedTextColor
        {
            get {
                if (CurrentRecordingSpeed == 0)
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(RecorderStateHelper.White[0], RecorderStateHelper.White[1], RecorderStateHelper.White[2]));

                if (CurrentRecordingSpeed < 1)
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(RecorderStateHelper.Orange[0], RecorderStateHelper.Orange[1], RecorderStateHelper.Orange[2]));

                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(RecorderStateHelper.Green[0], RecorderStateHelper.Green[1], RecorderStateHelper.Green[2]));
            }
        }

        /// <summary>
        /// Matches the orange case of CurrentRecordingSpeedTextColor: non-zero and under 1, so a
        /// stopped recorder (speed 0) is not flagged.
        /// </summary>
        public bool IsRecordingSpeedBelowRealtime
        {
            get { return (CurrentRecordingSpeed != 0 && CurrentRecordingSpeed < 1); }
        }
       
        /// <summary>
        /// Assigned only from inside this class. An equal collection is ignored, and only a
        /// replacement raises a notice.
        /// </summary>
        public BindableCollection<CameraClipInfo> CameraClipList
        {
            get
            {
                return _cameraClipList;
            }
            private set
            {
                if (Equals(value, _cameraClipList))
                    return;

                _cameraClipList = value;
                NotifyOfPropertyChange(() => CameraClipList);
            }
        }

        /// <summary>
        /// Follows the same rule as the camera list: only this class can replace it, and only a
        /// replacement that Equals reports as different is announced.
        /// </summary>
        public BindableCollection<IClip> ClipList
        {
            get
            {
                return _clipList;
            }
            private set
            {
                if (Equals(value, _clipList)) return;
                _clipList = value;
                NotifyOfPropertyChange(() => ClipList);
            }
        }
    #endregion
    }
}
