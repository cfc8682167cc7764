/*
 * Channel screen state for one recorder channel, built on a Caliburn.Micro Screen. Most properties
 * are computed on each read, so setters raise change notifications for every property derived from
 * the value they change; for example, IsMinimizedViewActive notifies the whole set of layout sizes
 * and margins. Camera, profile and paging flags follow the same rule. Video, audio and SDI
 * switching go through the shared SOAP client and report success only when a response comes back.
 * Muting audio stores the current per-output track mapping in _lastAudioMapping, and unmuting
 * restores it through the SDI output view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;

using Caliburn.Micro;

using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ElreRia.Services.Repository;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ElreRia.ViewModels.Player;
using ElreRia.Views;


using log4net;

using mResPlayerClient;

using mResUILibrary.Controls;

using Xceed.Wpf.Toolkit;


using DataGrid = System.Windows.Controls.DataGrid;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, IChannelViewModel, IDisposable, IDataErrorInfo,
        IHandle<EntityAddedEvent<RecordProfile>>,
        IHandle<EntityUpdatedEvent<RecordProfile>>,
        IHandle<EntityDeletedEvent<RecordProfile>>,

        IHandle<EntityUpdatedEvent<ElreRia.Model.Channel>>,

        IHandle<EntityAddedEvent<WildRecordNaming>>,
        IHandle<EntityUpdatedEvent<WildRecordNaming>>,
        IHandle<EntityDeletedEvent<WildRecordNaming>>,
        // Clipnamings
        IHandle<EntityDeletedEvent<Clipnaming>>,
        //Clip Naming
        IHandle<ClipNamingIsValidUpdatedEvent>,

        IHandle<EntityAddedEvent<Server>>,
        IHandle<EntityUpdatedEvent<Server>>,
        IHandle<EntityDeletedEvent<Server>>,
        IHandle<MresPLayerMonitorOpenedEvent>
    {
        /// <summary>
        /// Default page sizes for the paged clip, log and timecode-history lists; paging starts
        /// from DefaultPageNumber.
        /// </summary>
        public const uint DefaultClipListPageSize = 1;
        public const uint DefaultLogHistoryPageSize = 5;
        public const uint DefaultTimecodeHistoryPageSize = 5;
        public const uint DefaultPageNumber = 1;

        public const int MinimumChunkingDurationInSeconds = 30;
        private const int StopSecondsThreshold = 10;

        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly ICheckInAafManager _checkInAafManager;
        private readonly IServerRepository _serverRepository;
        private readonly IWildRecordNamingRepository _wildRecordNamingRepository;
        private readonly IWindowManager _windowManager;

        private bool _canShowCalendarForInTimecode;
        private bool _canShowCalendarForOutTimecode;
        private MresTimecode _clipDuration;
        private string _clipIdToBeUpdated;
        private BindableCollection<IClip> _clipList;
        private uint _clipListTotalPages;
        private ClipState[] _clipStates;
        private FrameInfo _currentFrameInfo;
        private MresTimecode _currentRecordingClipDuration;
        private string _currentRecordingClipId;
        private CameraClipInfo _currentRecordingCameraClip;
        private string _currentRecordingClipName;
        private bool _currentRecordingClipIsFromCamera;
        private ClipState _currentRecordingClipState;

        private bool _debugLogLevel;
        private DetailsList _detailsList;
        private bool _validProfile;
        private bool _invalidProfile;
        private bool _disposed;

        private bool _errorLogLevel;
        private bool _failedState;
        private bool _finishedState;
        private string _friendlyRecorderState;
        private bool _infoLogLevel;
        private MresTimecode _inTimecode;
        private string _ipConvertedServerAddress;
        private bool _isClipDurationEditing;
        private bool _isInTimecodeEditing;
        private bool _isOutTimecodeEditing;
        private bool _isRecording;
        private bool _isRecordingWildcard;
        private bool _repeatedErrorLog;

        private bool _isStartSeamlessRecordingPressed;
        private bool _isStopRecordingPressed;
        private bool _isWaitingForClipToStart;

        private MresTimecode _lastAskedInTimecode;
        private MresTimecode _lastAskedOutTimecode;

        private uint _cameraClipListTotalPages;
        private uint _logInfoListTotalPages;
        private LogLevel[] _logLevels;
        private BindableCollection<CameraClipInfo> _cameraClipList;
        /// <summary>
        /// SOAP client shared by ToggleSdi, SelectVideoChannel and SelectAudioChannel; its failures
        /// are turned into a false result there rather than thrown.
        /// </summary>
        private LoopRecorderSOAPPortTypeClient _loopRecorderSoap;
        private MresTimecode _outTimecode;

        private Thread _pollingThread;

        private string _recorderError;

        private nsCoreState _recorderState;
        private SolidColorBrush _recorderStateColor;
        private BindableCollection<RecordProfile> _recordProfiles;

        private bool _runningState;
        private List<string> _selectedClipIds;

        private bool _showDetails;

        private int _soapErrorsCount;
        private bool _startingState;
        private BindableCollection<TimecodeRange> _timecodeHistoryPageList;
        private uint _timecodeHistoryTotalPages;

        private bool _updateOutTimecodeFromDurationAfterReceivingInTimecode;
        private bool _warningLogLevel;

        private double _currentRecordingSpeed;

        private ChunkingMode _chunkingMode;

        private CameraAutoRecMode _cameraAutoRecMode;

        private VideoPlayerViewModel _videoPlayerViewModel;

        private MessageBoxWindow _stopClipConditionWindow;

        /// <summary>
        /// May be null: IsSelectedVideoChannelZero and IsSelectedAudioChannel check it, but
        /// ToggleAudio calls it without a check.
        /// </summary>
        private SdiOutputViewModel _sdiOutputViewModel;

        /// <summary>
        /// True while idle, or while recording only when the running clip came from the camera; a
        /// recording from another source disables auto-rec.
        /// </summary>
        public bool IsAutoRecEnabled => !IsRecording || CurrentRecordingClipIsFromCamera;
        /// <summary>
        /// The camera buttons split on IsRecording and the auto-rec mode. For example, recording
        /// with mode Off gives CanRecordCameraClip false and CanStopCameraClip true, and any mode
        /// other than Off makes both false.
        /// </summary>
        public bool CanAutoRecordCameraClip => CanRecordCameraClip || CameraAutoRecMode != CameraAutoRecMode.Off;
        public bool IsAutoRecOff => CameraAutoRecMode == CameraAutoRecMode.Off;
        public bool CanRecordCameraClip => !IsRecording && CameraAutoRecMode == CameraAutoRecMode.Off;
        public bool CanStopCameraClip => IsRecording && CameraAutoRecMode == CameraAutoRecMode.Off;

        /// <summary>
        /// Reads and writes go through InTimecode, so InTimecode must be set before this is bound.
        /// The setter writes only a changed date but notifies every time, which forces the binding
        /// to refresh.
        /// </summary>
        public DateTime? InTimecodeDate
        {
            set
            {
                if (value != InTimecode.TimecodeDate)
                {
                    InTimecode.TimecodeDate = value;
                }

                NotifyOfPropertyChange(() => InTimecodeDate);
            }
            get { return InTimecode.TimecodeDate; }
        }

        /// <summary>
        /// Both tooltips are rebuilt by NextClipName on every read, so raising their change events
        /// is what makes the view regenerate the preview name.
        /// </summary>
        public void UpdateClipNamingPreview()
        {
            NotifyOfPropertyChange(() => RecordingTooltipValue);
            NotifyOfPropertyChange(() => StopRecordingTooltipValue);
        }

        /// <summary>
        /// Builds the tooltip text and also stores it in _nextRecordingClipName as a side effect.
        /// The preview is appended only when the channel has a clip naming and the profile has a
        /// first tier with at least one target; the first target of the first tier is used. For
        /// example, prefix "Start Recording" with naming result N gives "Start Recording (N)".
        /// </summary>
        private string NextClipName(string tooltipPrefix)
        {
            _nextRecordingClipName = tooltipPrefix;
            try
            {
                // Any exception in this block, including a null Channel or a naming failure, is
                // swallowed. If GetStringFromNaming throws, the += assignment never runs, so the
                // bare prefix is returned.
                if (Channel.Clipnaming != null && RecordProfile != null && RecordProfile.Tiers.Any() &&
                    RecordProfile.Tiers.First().Targets.Any())
                {
                    _nextRecordingClipName += " (" +
                        NamingHelper.GetStringFromNaming(Channel.Clipnaming, Channel, _channelCounterRepository,
                            RecordProfile.Tiers.First().Targets.First()) + ")";
                }
            }
            catch
            {
                // ignored
            }

            return _nextRecordingClipName;
        }

        /// <summary>
        /// Computed on each read, so each binding evaluation calls the naming helper and the
        /// counter repository again.
        /// </summary>
        public string StopRecordingTooltipValue => NextClipName("Stop Recording");


        bool _previousClipFailed;
        public bool PreviousClipFailed
        {
            get { return _previousClipFailed; }
            set
            {
                if (value == _previousClipFailed)
                {
                    return;
                }

                _previousClipFailed = value;
                NotifyOfPropertyChange(() => PreviousClipFailed);
            }
        }

        public string RecordingTooltipValue => NextClipName("Start Recording");


        /// <summary>
        /// The layout properties below are computed from _isMinimizedViewActive and raise no events
        /// themselves. Any new size or margin that depends on this flag must be notified here, or
        /// the view keeps the old value.
        /// </summary>
        public bool IsMinimizedViewActive
        {
            get
            {
                return _isMinimizedViewActive;
            }

            set
            {
                if (value == _isMinimizedViewActive)
                {
                    return;
                }

                _isMinimizedViewActive = value;

                NotifyOfPropertyChange(() => IsMinimizedViewActive);
                NotifyOfPropertyChange(() => UserControlMinHeight);
                NotifyOfPropertyChange(() => ChannelColumnWidth);
                NotifyOfPropertyChange(() => TimecodeChannelFontSize);
                NotifyOfPropertyChange(() => ImageSize);
                NotifyOfPropertyChange(() => LabelFontSize);
                NotifyOfPropertyChange(() => ChannelFontSize);
                NotifyOfPropertyChange(() => GroupBoxMinWidth);
                NotifyOfPropertyChange(() => ChannelInfoColumnWidth);
                NotifyOfPropertyChange(() => ButtonSize);
                NotifyOfPropertyChange(() => MarginValue);
                NotifyOfPropertyChange(() => BorderMargin);
                NotifyOfPropertyChange(() => SoapErrorMargin);
                NotifyOfPropertyChange(() => InTimecodeMargin);
                NotifyOfPropertyChange(() => OutTimecodeMargin);
                NotifyOfPropertyChange(() => ChannelPadding);
                NotifyOfPropertyChange(() => TextBlockMargin);
                NotifyOfPropertyChange(() => RowMargin);
            }
        }

        /// <summary>
        /// Each layout value has a compact and a full variant; for example, ButtonSize is 28 when
        /// minimized and 32 otherwise, and UserControlMinHeight is 36 versus 49.
        /// </summary>
        public Thickness TextBlockMargin => _isMinimizedViewActive ? new Thickness(0, 10, 0, 10) : new Thickness(0, 11, 0, 11);
        public Thickness ChannelPadding => _isMinimizedViewActive ? new Thickness(3, 0, 3, 0) : new Thickness(5, 0, 5, 0);
        public Thickness RowMargin => _isMinimizedViewActive ? new Thickness(5, 0, 5, 0) : new Thickness(5, 5, 5, 5);
        public Thickness InTimecodeMargin => _isMinimizedViewActive? new Thickness(5, 2, 5, 2): new Thickness(5, 10, 5, 10);
        public Thickness OutTimecodeMargin => _isMinimizedViewActive ? new Thickness(0, 2, 0, 2) : new Thickness(0, 10, 0, 10);
        public Thickness BorderMargin => _isMinimizedViewActive ? new Thickness(0, 0, 0, 0) : new Thickness(5, 0, 0, 0);
        public Thickness SoapErrorMargin => _isMinimizedViewActive ? new Thickness(0, 0, 26, 0) : new Thickness(0, 0, 30, 0);
        public int UserControlMinHeight => _isMinimizedViewActive ? 36 : 49;
        public int ChannelColumnWidth => _isMinimizedViewActive ? 30 : 35;
        public int TimecodeChannelFontSize => _isMinimizedViewActive ? 14 : 16;
        public int ImageSize => _isMinimizedViewActive ? 16 : 18;
        public int LabelFontSize => _isMinimizedViewActive ? 12 : 14;
        public int ChannelFontSize => _isMinimizedViewActive ? 12 : 16;
        public int GroupBoxMinWidth =>  _isMinimizedViewActive ? 98 : 116;
        public int ChannelInfoColumnWidth => _isMinimizedViewActive ? 100 : 116;
        public int ButtonSize => _isMinimizedViewActive ? 28 : 32;
        public int MarginValue => _isMinimizedViewActive ? 1 : 2;


        /// <summary>
        /// Mirrors InTimecodeDate for the out point: OutTimecode must be non-null, and the setter
        /// always notifies even when the date is unchanged.
        /// </summary>
        public DateTime? OutTimecodeDate
        {
            set
            {
                if (value != OutTimecode.TimecodeDate)
                {
                    OutTimecode.TimecodeDate = value;
                }

                NotifyOfPropertyChange(() => OutTimecodeDate);
            }
            get { return OutTimecode.TimecodeDate; }
        }

        public List<MresTimecode> InTimecodesAvailable { get; set; }

        public List<MresTimecode> OutTimecodesAvailable { get; set; }

        /// <summary>
        /// Recomputed by GetServerChannelIdentification on every read.
        /// </summary>
        public string ServerChannelIdentificationLabel => GetServerChannelIdentification();

        public bool IsUpdateCounterTypesNeeded { get; set; }

        public bool IsValidateProfileEnabled
        {
            get { return _isValidateProfileEnabled; }
            set
            {
                if (value == _isValidateProfileEnabled)
                {
                    return;
                }

                _isValidateProfileEnabled = value;
                NotifyOfPropertyChange(() => IsValidateProfileEnabled);
            }
        }

        /// <summary>
        /// Reads through to the SDI output view model and falls back to false while that view model
        /// is absent.
        /// </summary>
        public bool IsSelectedVideoChannelZero => _sdiOutputViewModel?.IsSelectedVideoChannelZero ?? false;

        /// <summary>
        /// Pushes the new selection to the SDI output view model when it exists, so the two stay in
        /// step; an unchanged value returns early without touching it.
        /// </summary>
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

                if (_sdiOutputViewModel != null)
                {
                    _sdiOutputViewModel.IsSelectedAudioChannel = _isSelectedAudioChannel;
                }

                NotifyOfPropertyChange(() => IsSelectedAudioChannel);
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the setting text. Because both this and
        /// IsChunkingAvailable read the same setting, at most one of them is true at a time.
        /// </summary>
        public bool IsSeamlessAvailable
        {
            get
            {
                if (Properties.Settings.Default.RecordingShortcutButton == "Seamless")
                {
                    return true;
                }

                return false;
            }
        }
        public bool IsChunkingAvailable
        {
            get
            {
                if (Properties.Settings.Default.RecordingShortcutButton == "Chunking")
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// The getter has a side effect: when the camera is not configured, every read resets
        /// CameraAutoRecMode to Off. Because the CameraState setter notifies this property, a
        /// change to the not-configured state makes bound views re-read it and trigger that reset.
        /// </summary>
        public bool IsCameraAvailable
        {
            get
            {
                if (_cameraState != CameraState.CameraStateNotConfigured)
                {
                    return true;
                }
                CameraAutoRecMode = CameraAutoRecMode.Off;
                return false;
            }
        }
        public bool IsCameraConnected => _cameraState == CameraState.CameraStateConnected;
        public bool IsCameraRecording => _cameraState == CameraState.CameraStateRecording;
        public bool IsCameraDisconnected => _cameraState == CameraState.CameraStateNotConnected;

        private CameraState _cameraState;
        /// <summary>
        /// A change notifies the derived IsCamera flags, which compare _cameraState with one state
        /// each and raise no events of their own.
        /// </summary>
        public CameraState CameraState
        {
            get { return _cameraState; }
            set
            {
                if (value == _cameraState)
                {
                    return;
                }

                _cameraState = value;
                NotifyOfPropertyChange(() => CameraState);
                NotifyOfPropertyChange(() => IsCameraAvailable);
                NotifyOfPropertyChange(() => IsCameraConnected);
                NotifyOfPropertyChange(() => IsCameraDisconnected);
                NotifyOfPropertyChange(() => IsCameraRecording);
            }
        }

        private bool _isSdiAvailable;

        public bool IsSdiAvailable
        {
            get { return _isSdiAvailable; }
            set
            {
                if (value == _isSdiAvailable)
                {
                    return;
                }

                _isSdiAvailable = value;
                NotifyOfPropertyChange(() => IsSdiAvailable);
            }
        }

        private bool _isSelectedAudioChannel;

        /// <summary>
        /// Its value comes from _isAllAudioMuted alone and is true whenever audio is not all muted.
        /// </summary>
        public bool IsSelectedAudioChannelAndNotMuted => !_isAllAudioMuted;

        /// <summary>
        /// The getter combines both flags, but the setter compares against the raw _invalidProfile
        /// only. If both flags are set, IsInvalidProfile and IsValidProfile both read false. The
        /// setter notifies both properties because each depends on both fields.
        /// </summary>
        public bool IsInvalidProfile
        {
            get { return _invalidProfile && !_validProfile; }
            set
            {
                if (value == _invalidProfile)
                {
                    return;
                }

                _invalidProfile = value;
                NotifyOfPropertyChange(() => IsInvalidProfile);
                NotifyOfPropertyChange(() => IsValidProfile);
            }
        }

        /// <summary>
        /// The getter is true when any tier of the channel's record profile has audio mapping
        /// enabled, and false when there is no profile; Channel itself must be non-null. The setter
        /// ignores the value and only raises the change, which makes bindings re-read the computed
        /// result.
        /// </summary>
        public bool IsAudioMappingEnabled
        {
            get
            {
                if (Channel.RecordProfile != null)
                {
                    foreach (var tier in Channel.RecordProfile.Tiers)
                    {
                        if (tier.AudioMapping.Enabled)
                            return true;
                    }
                }

                return false;
            }

            set => NotifyOfPropertyChange(() => IsAudioMappingEnabled);
        }
        /// <summary>
        /// Counterpart of IsInvalidProfile: it is true only when the valid flag is set and the
        /// invalid flag is clear, and the setter compares against the raw _validProfile.
        /// </summary>
        public bool IsValidProfile
        {
            get { return _validProfile && !_invalidProfile; }
            set
            {
                if (value == _validProfile)
                {
                    return;
                }

                _validProfile = value;
                NotifyOfPropertyChange(() => IsValidProfile);
                NotifyOfPropertyChange(() => IsInvalidProfile);
            }
        }

        /// <summary>
        /// The check against Monitor runs before the assignment, so it sees the list being left:
        /// switching away from Monitor stops the remote player first. After the new value is
        /// stored, UpdateDetailsList reloads the content for it.
        /// </summary>
        public DetailsList DetailsList
        {
            get { return _detailsList; }
            set
            {
                if (value == _detailsList)
                {
                    return;
                }

                if (_detailsList == DetailsList.Monitor)
                {
                    VideoPlayerViewModel.StopRemotePlayer();
                }

                _detailsList = value;
                NotifyOfPropertyChange(() => DetailsList);
                NotifyOfPropertyChange(() => DetailsTitle);

                UpdateDetailsList();
            }
        }

        /// <summary>
        /// Grid heights are derived from each list's current page size, so they change whenever a
        /// page size changes.
        /// </summary>
        public int CameraClipListDataGridFixedHeight => GetDataGridFixedHeight(CameraClipListPageSize);
        public int ClipListDataGridFixedHeight => GetDataGridFixedHeight(ClipListPageSize);
        public int LogInfoListDataGridFixedHeight => GetDataGridFixedHeight(LogInfoListPageSize);
        public int TimecodeHistoryDataGridFixedHeight => GetDataGridFixedHeight(TimecodeHistoryPageSize);

        public BindableCollection<uint> PageSizeList { get; set; }

        /// <summary>
        /// The empty-state message and the next/last-page flags are computed from the total page
        /// count, so each change raises all of them.
        /// </summary>
        public uint LogInfoListTotalPages
        {
            get { return _logInfoListTotalPages; }
            set
            {
                if (value == _logInfoListTotalPages)
                {
                    return;
                }

                _logInfoListTotalPages = value;
                NotifyOfPropertyChange(() => LogInfoListTotalPages);
                NotifyOfPropertyChange(() => IsLogInfoListEmpty);
                NotifyOfPropertyChange(() => LogInfoListEmptyMessage);
                NotifyOfPropertyChange(() => CanGoToNextPageLogInfoList);
                NotifyOfPropertyChange(() => CanGoToLastPageLogInfoList);
            }
        }

        /// <summary>
        /// Constant true; these settings-changed flags never report false.
        /// </summary>
        public bool SdiSettingsChanged => true;

        public bool RecordProfileSettingsChanged => true;

        public string CameraClipListEmptyMessage => GetCameraClipListEmptyMessage();

        private uint _files_count;

        public uint FilesCount
        {
            get { return _files_count; }
            set
            {
                if (value == _files_count)
                {
                    return;
                }

                _files_count = value;
                NotifyOfPropertyChange(() => FilesCount);
            }
        }

        public string LogInfoListEmptyMessage => GetLogInfoListEmptyMessage();

        /// <summary>
        /// A new total can enable or disable the next/last-page commands and the empty-list
        /// message, so those properties are raised with it.
        /// </summary>
        public uint ClipListTotalPages
        {
            get { return _clipListTotalPages; }
            set
            {
                if (value == _clipListTotalPages)
                {
                    return;
                }

                _clipListTotalPages = value;
                NotifyOfPropertyChange(() => ClipListTotalPages);
                NotifyOfPropertyChange(() => CanGoToNextPageClipList);
                NotifyOfPropertyChange(() => CanGoToLastPageClipList);
                NotifyOfPropertyChange(() => IsClipListEmpty);
                NotifyOfPropertyChange(() => ClipListEmptyMessage);
            }
        }

        public string ClipListEmptyMessage => GetClipListEmptyMessage();

        /// <summary>
        /// Every history navigation flag, both forward and backward, plus the empty flag are raised
        /// because each one reads the total page count.
        /// </summary>
        public uint TimecodeHistoryTotalPages
        {
            get { return _timecodeHistoryTotalPages; }
            set
            {
                if (value == _timecodeHistoryTotalPages)
                {
                    return;
                }

                _timecodeHistoryTotalPages = value;
                NotifyOfPropertyChange(() => TimecodeHistoryTotalPages);
                NotifyOfPropertyChange(() => IsTimecodeHistoryListEmpty);
                NotifyOfPropertyChange(() => CanGoToNextPageTimecodeHistory);
                NotifyOfPropertyChange(() => CanGoToPreviousPageTimecodeHistory);
                NotifyOfPropertyChange(() => CanGoToFirstPageTimecodeHistory);
                NotifyOfPropertyChange(() => CanGoToLastPageTimecodeHistory);
            }
        }

        public string ValidateProfileMessage
        {
            get { return _validateProfileMessage; }
            set
            {
                if (value == _validateProfileMessage)
                {
                    return;
                }

                _validateProfileMessage = value;
                NotifyOfPropertyChange(() => ValidateProfileMessage);
            }
        }

        public string TimecodeHistoryListEmptyMessage => "No timecodes found.";

        /// <summary>
        /// Returns true only when the SOAP call returns a non-null response. Any exception returns
        /// false, and a null response also returns false. The request targets the multiviewer held
        /// in _multiviewerIndex.
        /// </summary>
        public bool ToggleSdi()
        {
            try
            {
                var response = _loopRecorderSoap.ToggleSdi(new ToggleSdi()
                {
                    multiviewerIndex = _multiviewerIndex,
                });

                if (response != null)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same success rule as ToggleSdi; the request carries both the video channel index and the
        /// multiviewer index.
        /// </summary>
        public bool SelectVideoChannel(uint videoChannelIndex)
        {
            try
            {
                var response = _loopRecorderSoap.SelectVideoChannel(new SelectVideoChannel()
                {
                    videoChannel = videoChannelIndex,
                    multiviewerIndex = _multiviewerIndex,
                });

                if (response != null)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same success rule as ToggleSdi, but the request carries only the audio channel index and
        /// no multiviewer index.
        /// </summary>
        public bool SelectAudioChannel(uint audioChannelIndex)
        {
            try
            {
                var response = _loopRecorderSoap.SwitchAudioChannel(new SwitchAudioChannel()
                {
                    audioChannel = audioChannelIndex,
                });

                if (response != null)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// True as soon as any output list holds at least one track. An empty outer list, or one
        /// whose inner lists are all empty, gives false. A null inner list would throw.
        /// </summary>
        private bool AudioMappingIsNotEmpty(List<List<int>> audioMapping)
        {
             foreach (var lastOutput in audioMapping)
            {
                if (lastOutput.Count > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The channel number string is parsed with uint.Parse, which throws when it is not
        /// numeric. The branch taken depends on _isAllAudioMuted, which this method does not
        /// change.
        /// </summary>
        public void ToggleAudio()
        {
            uint channel = uint.Parse(_channel.ChannelNumber);

            if (_isAllAudioMuted) // toggle to unmute
            {
                // Unmuting restores the saved mapping only if it exists and holds at least one
                // track. Otherwise the default mapping is applied, so an all-empty save never
                // leaves the output silent.
                if (_lastAudioMapping != null  && AudioMappingIsNotEmpty(_lastAudioMapping))
                {
                    _sdiOutputViewModel.SetAudioMapping((int)channel, _lastAudioMapping, true);
                }
                else
                {
                    _sdiOutputViewModel.DefaultMapping();
                }
            }
            else // toggle to mute
            {
                // Muting snapshots the unmuted tracks of each output before clearing the mapping,
                // and _lastAudioMapping must already hold at least _outputNumber lists. List i
                // matches the output whose OutputTrackIndex is i + 1. For example, if output 1 has
                // tracks 1 and 2 unmuted and track 3 muted, then _lastAudioMapping[0] becomes [1,
                // 2].
                for (int i = 0; i < _outputNumber; i++)
                {
                    _lastAudioMapping[i].Clear();

                    foreach (var outputAudioTracks in SdiOutputViewModel.OutputTracksCollection)
                    {
                        if (outputAudioTracks.OutputTrackIndex == i + 1)
                        {
                            foreach (var playerAudioTrack in outputAudioTracks.AudioTracksCollection)
                            {
                                if (!playerAudioTrack.IsAudioTrackMuted)
                                {
                                    _lastAudioMapping[i].Add(playerAudioTrack.AudioTrackIndex);
                                }
                            }
                        }
                    }
                }

                // Runs after the snapshot loop, so the saved mapping reflects the state before
                // muting.
                _sdiOutputViewModel.ClearMapping();
            }
        }

        private bool _isAllAudioMuted;
        /// <summary>
        /// One list per output, where index 0 is output track 1, holding the audio track indexes to
        /// restore on unmute. Its contents are overwritten in place on each mute.
        /// </summary>
        private List<List<int>> _lastAudioMapping;
        private List<int> _unavailableOutputs;
        private bool _isMinimizedViewActive;
        private int[][] _lastAudioMappingInfoFromSoap;
        private bool _markedForValidation;
        private long _lastChange;
    }
}
