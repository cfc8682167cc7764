/*
 * Keeps the display and control state for one recorder channel, which Caliburn.Micro binds to the
 * view. The constructor stores the repositories and services, subscribes to the event aggregator,
 * and wires three background workers. It also creates the audio-mapping slots and bindable lists,
 * builds the video player and SDI output child models, and starts the polling thread. Most
 * properties follow one pattern: ignore an equal value, store it, raise change notifications for
 * it and for every derived property, then run a side effect. Those side effects include re-running
 * clip states, log levels or timecode validation, driving the remote player, rebuilding the SOAP
 * client, and saving the channel to its repository.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Player;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, Interfaces.IChannelViewModel, IDisposable, IDataErrorInfo, IHandle<EntityAddedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<RecordProfile>>, IHandle<EntityDeletedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<Channel>>, IHandle<EntityAddedEvent<WildRecordNaming>>, IHandle<EntityUpdatedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<Clipnaming>>, IHandle<ClipNamingIsValidUpdatedEvent>, IHandle<EntityAddedEvent<Server>>, IHandle<EntityUpdatedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>, IHandle<MresPLayerMonitorOpenedEvent>
    {
        /// <summary>
        /// Created and wired in the constructor; its DoWork and RunWorkerCompleted handlers are
        /// subscribed before anything can start it.
        /// </summary>
        private readonly BackgroundWorker _convertServerAddressToIpAddressBackgroundWorker;
        /// <summary>
        /// Created inline, but its handlers are attached only near the end of the constructor, so
        /// starting it any earlier would run no work.
        /// </summary>
        private readonly BackgroundWorker _updateTimecodeHistoryBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Number of audio outputs; the constructor creates exactly this many empty lists in
        /// _lastAudioMapping, one per output index 0 to 7.
        /// </summary>
        private readonly int _outputNumber = 8;
        /// <summary>
        /// Clip list paging starts on page 1 with one item per page; PageSizeList offers 1, 5, 10
        /// and 20 as the choices a page size can take.
        /// </summary>
        private uint _clipListPageNumber = 1U;
        private uint _clipListPageSize = 1U;

        private string _lastCameraRecordingClipName = "";
        private readonly BackgroundWorker _validateProfileBackgroundWorker;

        private string _validateProfileMessage = "Recording Profile is valid";
        private bool _isValidateProfileEnabled = true;         

        /// <summary>
        /// Starts empty for each channel instance.
        /// </summary>
        private List<string> _warningsAlreadySent = new List<string>();

        private string _clipWarnings = "";

        private uint _cameraClipListPageNumber = 1U;

        private uint _cameraClipListPageSize = 1U;

        private uint _logInfoListPageNumber = 1U;

        private uint _logInfoListPageSize = 5U;

        /// <summary>
        /// Placeholder in the hh:mm:ss:ff layout shown until a real duration is stored;
        /// RecordedDurationAndTotalDuration joins it with _totalDuration.
        /// </summary>
        private string _recordedDuration = "--:--:--:--";

        /// <summary>
        /// Volatile so that a write made on one thread is seen by other threads without a lock; it
        /// starts true when the instance is created.
        /// </summary>
        private volatile bool _runningThread = true;
        private uint _timecodeHistoryPageNumber = 1U;

        private uint _timecodeHistoryPageSize = 5U;

        private string _totalDuration = "--:--:--:--";

        private bool _firstLoad = true;

        private uint _multiviewerIndex = 1U;

        private string _nextRecordingClipName = "";

        private string _actualFrameRate = "";

        /// <summary>
        /// Read once from application settings when the instance is created, so it keeps that value
        /// even if the setting changes later.
        /// </summary>
        private string _lastRecordingShortcutButton = Properties.Settings.Default.RecordingShortcutButton;

        public BindableCollection<ILogInfo> LogInfoList { get; set; }

        public IChannelRepository ChannelRepository { get; set; }

        public ChannelViewModel(IEventAggregator eventAggregator, IChannelRepository channelRepository,
                                IServerRepository serverRepository,
                                Channel channel,
                                IRecordProfileRepository recordProfileRepository,
                                IWildRecordNamingRepository wildRecordNamingRepository,
                                IChannelCounterRepository channelCounterRepository,
                                ICheckInAafManager checkInAafManager,
                                IWindowManager windowManager
            )
        {
            // Private state is reset before the event subscription and before any child model or
            // worker is created.
            this._validProfile = false;
            this._invalidProfile = false;
            this._serverRepository = serverRepository;
            this._wildRecordNamingRepository = wildRecordNamingRepository;
            this._channelCounterRepository = channelCounterRepository;
            this._checkInAafManager = checkInAafManager;
            this._windowManager = windowManager;
            this._isSelectedAudioChannel = false;
            this._isAllAudioMuted = false;
            this._isSdiAvailable = false;
            this.EventAggregator = eventAggregator;
            // Registers this instance for every IHandle<T> it implements, so repository, clip
            // naming, server and monitor events are delivered to it from here on.
            this.EventAggregator.Subscribe(this);
            this.ChannelRepository = channelRepository;
            this.ChannelCriticalErrorsService = new ChannelCriticalErrorsService();
            this._convertServerAddressToIpAddressBackgroundWorker = new BackgroundWorker();
            this._convertServerAddressToIpAddressBackgroundWorker.DoWork += OnConvertServerAddressToIpAddressBackgroundWorkerDoWork;
            this._convertServerAddressToIpAddressBackgroundWorker.RunWorkerCompleted += OnConvertServerAddressToIpAddressBackgroundWorkerOnRunWorkerCompleted;
            // Channel must be set before the polling thread, the child models and the
            // RecordProfile getter, because RecordProfile and IsVisible read straight through
            // Channel.
            this.Channel = channel;
            this.CreatePollingThread();
            this.RecordProfileRepository = recordProfileRepository;
            // Both child models receive this instance as their owner; ShowDetails and
            // CurrentFrameInfo call into VideoPlayerViewModel later.
            this.VideoPlayerViewModel = new VideoPlayerViewModel(this);
            this.SdiOutputViewModel = new SdiOutputViewModel(this);

            this._lastAudioMapping = new List<List<int>>();

            // With _outputNumber at 8, this adds eight empty inner lists, so any output index from
            // 0 to 7 already has a list.
            for (int i = 0; i < _outputNumber; i++)
            {
                this._lastAudioMapping.Add(new List<int>());
            }

            this._unavailableOutputs = new List<int>();

            this._lastAudioMappingInfoFromSoap = null;

            this.CameraClipList = new BindableCollection<CameraClipInfo>();

            this.ClipList = new BindableCollection<IClip>();

            this.TimecodeHistoryPageList = new BindableCollection<TimecodeRange>();

            this.LogInfoList = new BindableCollection<ILogInfo>();

            // Takes the profiles the repository returns at this moment; later additions, updates
            // and deletions reach the channel through the EntityAdded, Updated and Deleted
            // RecordProfile handlers.
            this.RecordProfiles = new BindableCollection<RecordProfile>(this.RecordProfileRepository.GetEntities());

            // RecordProfile returns Channel.RecordProfile, so a channel without a profile skips
            // this. The subscription mirrors the RecordProfile setter, which unsubscribes this
            // same handler before it replaces the profile.
            if (this.RecordProfile != null)
            {
                this.Channel.RecordProfile.PropertyChanged += OnRecordProfilePropertyChanged;
            }

            // The page sizes the user can pick for the paged lists; the default sizes of 1 and 5
            // above are both in this list.
            this.PageSizeList = new BindableCollection<uint>() { 1U, 5U, 10U, 20U };
            // Runs once with every state flag still false, so clip states start from a known
            // baseline before any recorder state arrives.
            UpdateClipStates();

            InitializeLogLevels();

            this._updateTimecodeHistoryBackgroundWorker.DoWork += this.OnUpdateTimecodeHistoryDoWork;
            this._updateTimecodeHistoryBackgroundWorker.RunWorkerCompleted += this.OnUpdateTimecodeHistoryCompleted;

            this._validateProfileBackgroundWorker = new BackgroundWorker();
            this._validateProfileBackgroundWorker.DoWork += OnValidateProfileBackgroundWorkerDoWork;
            this._validateProfileBackgroundWorker.RunWorkerCompleted += OnValidateProfileBackgroundOnRunWorkerCompleted;
            // Only the profile validation worker accepts cancellation; the other two workers keep
            // the BackgroundWorker default of not supporting it.
            this._validateProfileBackgroundWorker.WorkerSupportsCancellation = true;
            UpdateSdiSettings();
        }

        /// <summary>
        /// Reads and writes through Channel, so the view model keeps no copy of the profile and the
        /// channel object is the single place it is stored.
        /// </summary>
        public RecordProfile RecordProfile
        {
            get { return this.Channel.RecordProfile; }
            set
            {
                if (Equals(value, this.Channel.RecordProfile))
                {
                    return;
                }

                // Detaching from the old profile first keeps each profile with at most one handler
                // from this instance; otherwise edits to a profile no longer in use would still
                // reach OnRecordProfilePropertyChanged.
                if (this.Channel.RecordProfile != null)
                {
                    this.Channel.RecordProfile.PropertyChanged -= this.OnRecordProfilePropertyChanged;
                }

                this.Channel.RecordProfile = value;

                if (this.Channel.RecordProfile != null)
                {
                    this.Channel.RecordProfile.PropertyChanged += this.OnRecordProfilePropertyChanged;
                }

                this.NotifyOfPropertyChange(() => this.RecordProfile);
                // The start commands depend on the profile, so the buttons bound to them are told
                // to query their Can properties again.
                this.NotifyOfPropertyChange(() => this.CanStartRecording);
                this.NotifyOfPropertyChange(() => this.CanStartSeamlessRecording);
                this.NotifyOfPropertyChange(() => this.CanStartWildRecording);

                // Saves the channel after every real change, including a change to null; setting
                // the same profile again returns early and saves nothing.
                this.ChannelRepository.UpdateEntity(this.Channel);
            }
        }

        /// <summary>
        /// The four log level flags share one pattern: each real change raises its notification and
        /// then calls UpdateLogLevels, which runs after the new flag value is stored.
        /// </summary>
        public bool DebugLogLevel
        {
            get { return this._debugLogLevel; }
            set
            {
                if (value == this._debugLogLevel)
                {
                    return;
                }

                this._debugLogLevel = value;
                this.NotifyOfPropertyChange(() => this.DebugLogLevel);
                UpdateLogLevels();
            }
        }

        /// <summary>
        /// True for any non-empty error text; the RecorderError setter raises the notification for
        /// this property too, so bindings stay in sync.
        /// </summary>
        public bool HasRecorderError => !string.IsNullOrEmpty(this.RecorderError);

        public bool InfoLogLevel
        {
            get { return this._infoLogLevel; }
            set
            {
                if (value == this._infoLogLevel)
                {
                    return;
                }

                this._infoLogLevel = value;
                this.NotifyOfPropertyChange(() => this.InfoLogLevel);
                UpdateLogLevels();
            }
        }

        public bool WarningLogLevel
        {
            get { return this._warningLogLevel; }
            set
            {
                if (value == this._warningLogLevel)
                {
                    return;
                }

                this._warningLogLevel = value;
                this.NotifyOfPropertyChange(() => this.WarningLogLevel);
                UpdateLogLevels();
            }
        }

        public bool ErrorLogLevel
        {
            get { return this._errorLogLevel; }
            set
            {
                if (value == this._errorLogLevel)
                {
                    return;
                }

                this._errorLogLevel = value;
                this.NotifyOfPropertyChange(() => this.ErrorLogLevel);
                UpdateLogLevels();
            }
        }

        /// <summary>
        /// The four state flags share one pattern: each real change calls UpdateClipStates after
        /// the flag is stored, so that method always sees the new value.
        /// </summary>
        public bool StartingState
        {
            get { return this._startingState; }
            set
            {
                if (value == this._startingState)
                {
                    return;
                }

                this._startingState = value;
                this.NotifyOfPropertyChange(() => this.StartingState);
                UpdateClipStates();
            }
        }

        public bool RunningState
        {
            get { return this._runningState; }
            set
            {
                if (value == this._runningState)
                {
                    return;
                }

                this._runningState = value;
                this.NotifyOfPropertyChange(() => this.RunningState);
                UpdateClipStates();
            }
        }

        public bool FinishedState
        {
            get { return this._finishedState; }
            set
            {
                if (value == this._finishedState)
                {
                    return;
                }

                this._finishedState = value;
                this.NotifyOfPropertyChange(() => this.FinishedState);
                UpdateClipStates();
            }
        }

        public bool FailedState
        {
            get { return this._failedState; }
            set
            {
                if (value == this._failedState)
                {
                    return;
                }

                this._failedState = value;
                this.NotifyOfPropertyChange(() => this.FailedState);
                UpdateClipStates();
            }
        }

        /// <summary>
        /// Rebuilt from the channel background color on every read; nothing caches it, and no
        /// setter here raises a change notification for it.
        /// </summary>
        public Brush GradientBackgroundColor
        {
            get
            {
                return ColorUtils.GetChannelBackgroundGradientColor(this.Channel.BackgroundColor);
            }
        }

        /// <summary>
        /// Toggles the details panel; both expand and collapse availability depend on this flag, so
        /// they are notified along with it.
        /// </summary>
        public bool ShowDetails
        {
            get => this._showDetails;

            set
            {
                if (value == this._showDetails)
                {
                    return;
                }

                this._showDetails = value;
                this.NotifyOfPropertyChange(() => this.ShowDetails);
                this.NotifyOfPropertyChange(() => this.IsExpandAvailable);
                this.NotifyOfPropertyChange(() => this.IsCollapseAvailable);

                // The remote player is driven only while the details list shows the monitor; with
                // any other list, toggling details leaves the player alone.
                if (this.DetailsList == DetailsList.Monitor)
                {
                    if(!ShowDetails)
                    {
                        this.VideoPlayerViewModel.StopRemotePlayer();
                    }
                    else
                    {
                        // The monitor-opened event is published before the player starts. This
                        // class also handles MresPLayerMonitorOpenedEvent, so every subscribed
                        // channel model, this one included, receives it.
                        this.EventAggregator.PublishOnUIThreadAsync(new MresPLayerMonitorOpenedEvent(this.Channel));
                        this.VideoPlayerViewModel.StartRemotePlayer();
                    }
                }
            }
        }

        /// <summary>
        /// Expand and collapse are mutually exclusive while SOAP communication works; after a SOAP
        /// error both are false, so neither button is offered.
        /// </summary>
        public bool IsExpandAvailable
        {
            get => !this.IsSoapCommunicationWithError && !this.ShowDetails;
        }

        public bool IsCollapseAvailable
        {
            get => !this.IsSoapCommunicationWithError && this.ShowDetails;
        }

        /// <summary>
        /// True only for the seven listed core states and only while SOAP communication works; any
        /// other nsCoreState value hides the record and stop button.
        /// </summary>
        public bool ShowRecordStopButtton
        {
            get => (this.RecorderState == nsCoreState.CoreStateError || this.RecorderState == nsCoreState.CoreStatePaused || this.RecorderState == nsCoreState.CoreStateRunning || this.RecorderState == nsCoreState.CoreStateStarting || this.RecorderState == nsCoreState.CoreStateStopped || this.RecorderState == nsCoreState.CoreStateStoppedWithPause || this.RecorderState == nsCoreState.CoreStateWaitingForInput) && this.IsSoapCommunicationWithError == false;
        }

        public IRecordProfileRepository RecordProfileRepository { get; set; }

        /// <summary>
        /// Set only from inside the class; each new frame also refreshes the timecode string
        /// derived from it.
        /// </summary>
        public FrameInfo CurrentFrameInfo
        {
            get { return this._currentFrameInfo; }
            private set
            {
                if (Equals(value, this._currentFrameInfo))
                {
                    return;
                }

                this._currentFrameInfo = value;
                this.NotifyOfPropertyChange(() => this.CurrentFrameInfo);
                this.NotifyOfPropertyChange(() => this.CurrentTimecodeString);

                // Frames go to the player only while the monitor panel is open, which matches the
                // condition ShowDetails uses to start the remote player.
                if (ShowDetails && this.DetailsList == DetailsList.Monitor)
                {
                    this.VideoPlayerViewModel.UpdateLastFrameFromChannelViewModel(this.CurrentFrameInfo);
                }
            }
        }

        public SolidColorBrush RecorderStateColor
        {
            get { return this._recorderStateColor; }
            private set
            {
                if (Equals(value, this._recorderStateColor))
                {
                    return;
                }

                this._recorderStateColor = value;
                this.NotifyOfPropertyChange(() => this.RecorderStateColor);
            }
        }

        /// <summary>
        /// Changing the text also notifies HasRecorderError, so an error indicator bound to it
        /// appears or clears together with the message.
        /// </summary>
        public string RecorderError
        {
            get { return this._recorderError; }
            set
            {
                if (value == _recorderError)
                {
                    return;
                }

                this._recorderError = value;
                this.NotifyOfPropertyChange(() => this.RecorderError);
                this.NotifyOfPropertyChange(() => this.HasRecorderError);
            }
        }

        /// <summary>
        /// Always returns true, so the stop clip command is never disabled by this check.
        /// </summary>
        public bool CanStopClip 
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Setting the in point changes the date view, both read-only flags and the chunking
        /// tooltip; ValidateInTimecode runs last, once the field holds the new value.
        /// </summary>
        public MresTimecode InTimecode
        {
            get { return this._inTimecode; }
            set
            {
                if (Equals(value, this._inTimecode))
                {
                    return;
                }

                this._inTimecode = value;
                this.NotifyOfPropertyChange(() => this.InTimecode);
                this.NotifyOfPropertyChange(() => this.InTimecodeDate);
                this.NotifyOfPropertyChange(() => this.IsInTimecodeReadOnly);
                this.NotifyOfPropertyChange(() => this.IsOutTimecodeReadOnly);
                this.NotifyOfPropertyChange(() => this.ChunkingButtonTooltip);
                ValidateInTimecode();
            }
        }

        /// <summary>
        /// The out point notifies its date and read-only flag but not the in-point flag;
        /// ValidateOutTimecode runs after the field is stored.
        /// </summary>
        public MresTimecode OutTimecode
        {
            get { return this._outTimecode; }
            set
            {
                if (Equals(value, this._outTimecode))
                {
                    return;
                }

                this._outTimecode = value;
                this.NotifyOfPropertyChange(() => this.OutTimecode);
                this.NotifyOfPropertyChange(() => this.OutTimecodeDate);
                this.NotifyOfPropertyChange(() => this.IsOutTimecodeReadOnly);

                
                ValidateOutTimecode();
            }
        }

        /// <summary>
        /// Two guards can reject a value silently, before any notification is raised.
        /// </summary>
        public MresTimecode ClipDuration
        {
            get { return this._clipDuration; }
            set
            {
                if (Equals(value, this._clipDuration))
                {
                    return;
                }

                // While chunk recording is active, a default value is ignored as long as
                // IsRecording is false, so the chunk length is not reset at that point.
                if (this.IsRecordingInChunkingMode && value != null && value.IsDefault && !this.IsRecording)
                {
                    return;
                }
                
                // In preconfigured chunking mode any non-null value is refused, so only null can
                // clear the duration there.
                if (ChunkingMode == ChunkingMode.Preconfigured && value != null)
                {
                    return;
                }

                this._clipDuration = value;

                this.NotifyOfPropertyChange(() => this.ClipDuration);
                this.NotifyOfPropertyChange(() => this.IsClipDurationTimecodeReadOnly);
                this.NotifyOfPropertyChange(() => this.ChunkingButtonTooltip);

                // Only a non-default duration set with chunking off is copied into the chunk
                // length. For example, a duration with an AbsoluteFrameCount of 250 sets
                // ChunkingDurationInFrames to 250, so later chunks use the last duration entered
                // while chunking was off.
                if (this.ClipDuration != null
                    && !this.ClipDuration.IsDefault
                    && this.ChunkingMode == ChunkingMode.Off)
                {
                    this.ChunkingDurationInFrames = (long)this.ClipDuration.AbsoluteFrameCount;
                }

                // Validation runs after the field and chunk length are updated, so it sees the
                // final state.
                ValidateClipDuration();
            }
        }

        /// <summary>
        /// Turning the mode to Off also clears the last camera clip name, so no stale name remains
        /// after auto recording stops.
        /// </summary>
        public CameraAutoRecMode CameraAutoRecMode
        {
            get { return this._cameraAutoRecMode; }
            set
            {
                if (value == this._cameraAutoRecMode)
                {
                    return;
                }

                this._cameraAutoRecMode = value;

                if (this._cameraAutoRecMode == CameraAutoRecMode.Off)
                {
                    this.LastCameraRecordingClipName = "";
                }

                this.NotifyOfPropertyChange(() => this.CameraAutoRecMode);
                this.NotifyOfPropertyChange(() => this.IsRecording);
                this.NotifyOfPropertyChange(() => this.CameraAutoRecButtonTooltip);
                this.NotifyOfPropertyChange(() => this.CameraAutoRecBackgroundColor);
                this.NotifyOfPropertyChange(() => this.IsRecordingInCameraAutoRecMode);
                // The mode text is joined into the format string and the channel name fills {0}.
                // For example, name A and mode On give "Channel A - Camera Auto Rec Mode is now
                // On".
                Logger.Info(string.Format("Channel {0} - Camera Auto Rec Mode is now " + this.CameraAutoRecMode.ToString(), this.Name));
            }
        }

        /// <summary>
        /// Written by the ClipDuration setter only when chunking is off and the duration is
        /// non-default; a plain auto-property, so it raises no notification.
        /// </summary>
        public long ChunkingDurationInFrames { get; set; }

        /// <summary>
        /// Every chunking change refreshes the read-only flags of all three timecode fields, the
        /// recording flags, the tooltip and the button color, then logs the new mode.
        /// </summary>
        public ChunkingMode ChunkingMode
        {
            get { return this._chunkingMode; }
            set
            {
                if (value == this._chunkingMode)
                {
                    return;
                }

                this._chunkingMode = value;
                this.NotifyOfPropertyChange(() => this.ChunkingMode);
                this.NotifyOfPropertyChange(() => this.IsInTimecodeReadOnly);
                this.NotifyOfPropertyChange(() => this.IsClipDurationTimecodeReadOnly);
                this.NotifyOfPropertyChange(() => this.IsOutTimecodeReadOnly);
                this.NotifyOfPropertyChange(() => this.IsRecording);
                this.NotifyOfPropertyChange(() => this.ChunkingButtonTooltip);
                this.NotifyOfPropertyChange(() => this.ChunkingBackgroundColor);
                this.NotifyOfPropertyChange(() => this.IsRecordingInChunkingMode);
                Logger.Info(string.Format("Channel {0} - Chunking Mode is now " + this.ChunkingMode.ToString(), this.Name));
            }
        }

        /// <summary>
        /// Derived from the mode enums; their setters raise the notifications for these two flags.
        /// </summary>
        public bool IsRecordingInCameraAutoRecMode => this.CameraAutoRecMode == CameraAutoRecMode.Recording;

        public bool IsRecordingInChunkingMode => this.ChunkingMode == ChunkingMode.ChunkingRecording;

        /// <summary>
        /// On means armed and waiting, Recording means active, and every other mode value falls
        /// back to the enable prompt.
        /// </summary>
        public string CameraAutoRecButtonTooltip
        {
            get
            {
                switch (this.CameraAutoRecMode)
                {
                    case CameraAutoRecMode.On:
                        return "Camera Auto Recording mode is ready.\n\nStart Recording when ready.";
                    case CameraAutoRecMode.Recording:
                        return "Recording in Camera Auto Recording mode. \n\nClick to disable.";
                    default:
                        return "Click to enable Camera Auto Recording mode.";
                }
            }
        }

        public string ChunkingButtonTooltip
        {
            get
            {
                switch (this.ChunkingMode)
                {
                    case ChunkingMode.Preconfigured:
                        return "Chunking mode is ready.\n\nStart Recording to record in Chunking mode.";
                    case ChunkingMode.ChunkingRecording:
                        // The active-chunk tooltip includes the text of the current ClipDuration
                        // as the length of each chunk.
                        return "Recording in Chunking mode, each chunk has " + this.ClipDuration.Text + " duration.\n\nClick to only Disable Chunking or to Stop Recording (will also Disable Chunking).";
                    default:
                        return "Chunking mode is not active.\n\nClick to enable Chunking mode.";
                }
            }
        }

        /// <summary>
        /// Green from the shared recorder state palette when the mode is On or Recording; every
        /// other mode uses the same gradient as the inactive chunking button.
        /// </summary>
        public Brush CameraAutoRecBackgroundColor
        {
            get
            {
                if (this.IsRecordingInCameraAutoRecMode || this.CameraAutoRecMode == CameraAutoRecMode.On)
                {
                    return new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Green[0], RecorderStateHelper.Green[1], RecorderStateHelper.Green[2]));
                }

                return ColorUtils.GetChunkingBackgroundGradient();
            }
        }

        /// <summary>
        /// The two calendar flags are simple notifying switches; nothing in this constructor sets
        /// them, so they start false.
        /// </summary>
        public bool CanShowCalendarForInTimecode
        {
            get { return this._canShowCalendarForInTimecode; }
            set
            {
                if (value == this._canShowCalendarForInTimecode)
                {
                    return;
                }

                this._canShowCalendarForInTimecode = value;
                this.NotifyOfPropertyChange(() => this.CanShowCalendarForInTimecode);
            }
        }

        public bool CanShowCalendarForOutTimecode
        {
            get { return this._canShowCalendarForOutTimecode; }
            set
            {
                if (value == this._canShowCalendarForOutTimecode)
                {
                    return;
                }

                this._canShowCalendarForOutTimecode = value;
                this.NotifyOfPropertyChange(() => this.CanShowCalendarForOutTimecode);
            }
        }

        /// <summary>
        /// Read through Channel on every access; no setter here raises a notification for it.
        /// </summary>
        public bool IsVisible => this.Channel.IsVisible;

        /// <summary>
        /// Plain auto-properties with no change notification; the view is not told when they
        /// change.
        /// </summary>
        public long CurrentRecordingDistanceToHead { get; set; }

        public ulong CurrentRecordingInitialPosition { get; set; }

        /// <summary>
        /// Both duration setters refresh the same four derived properties, because the combined
        /// text, its color, the tail check and the tooltip all use both values.
        /// </summary>
        public string TotalDuration
        {
            get { return this._totalDuration; }
            set
            {
                if (value == _totalDuration)
                {
                    return;
                }

                this._totalDuration = value;
                this.NotifyOfPropertyChange(() => this.TotalDuration);
                this.NotifyOfPropertyChange(() => this.RecordedDurationAndTotalDuration);
                this.NotifyOfPropertyChange(() => this.RecordedDurationTotalDurationColor);
                this.NotifyOfPropertyChange(() => this.IsEatingTail);
                this.NotifyOfPropertyChange(() => this.RecordedDurationTotalDurationTooltip);
            }
        }

        public string RecordedDuration
        {
            get { return this._recordedDuration; }
            set
            {
                if (value == _recordedDuration)
                {
                    return;
                }

                this._recordedDuration = value;
                this.NotifyOfPropertyChange(() => this.RecordedDuration);
                this.NotifyOfPropertyChange(() => this.RecordedDurationAndTotalDuration);
                this.NotifyOfPropertyChange(() => this.RecordedDurationTotalDurationColor);
                this.NotifyOfPropertyChange(() => this.IsEatingTail);
                this.NotifyOfPropertyChange(() => this.RecordedDurationTotalDurationTooltip);
            }
        }

        /// <summary>
        /// Joins recorded and total time. For example, "00:10:00:00" and "01:00:00:00" give
        /// "00:10:00:00 / 01:00:00:00"; before any update it shows the two placeholders.
        /// </summary>
        public string RecordedDurationAndTotalDuration => this.RecordedDuration + " / " + this.TotalDuration;

        /// <summary>
        /// A change here also refreshes whether recording can be stopped or a seamless recording
        /// started, since both depend on the running clip duration.
        /// </summary>
        public MresTimecode CurrentRecordingClipDuration
        {
            get { return this._currentRecordingClipDuration; }
            set
            {
                if (Equals(value, this._currentRecordingClipDuration))
                {
                    return;
                }

                this._currentRecordingClipDuration = value;
                this.NotifyOfPropertyChange(() => this.CurrentRecordingClipDuration);
                this.NotifyOfPropertyChange(() => this.CurrentRecordingClipDurationString);
                this.NotifyOfPropertyChange(() => this.CanStopRecording);
                this.NotifyOfPropertyChange(() => this.CanStartSeamlessRecording);
            }
        }

        /// <summary>
        /// Keeps the first eight characters and masks the frame field. For example, "00:12:34:05"
        /// becomes "00:12:34:--". Without a running clip it shows the full placeholder.
        /// </summary>
        public string CurrentRecordingClipDurationString
        {
            get
            {
                if (this.CurrentRecordingClipDuration != null)
                {
                    return this.CurrentRecordingClipDuration.Text.Substring(0, 8) + ":--";
                }
                else
                {
                    return "--:--:--:--";
                }
            }
        }

        /// <summary>
        /// Set only from inside the class; it has no change notification.
        /// </summary>
        public Timecode CurrentRecordingConfiguredDuration { get; private set; }

        /// <summary>
        /// Every real change rebuilds the loop recorder SOAP client, so the client always targets
        /// the latest resolved address; SoapAddress is notified too because it depends on this
        /// value.
        /// </summary>
        public string IpConvertedServerAddress
        {
            get { return this._ipConvertedServerAddress; }
            set
            {
                if (value == _ipConvertedServerAddress)
                {
                    return;
                }

                this._ipConvertedServerAddress = value;
                this.NotifyOfPropertyChange(() => this.IpConvertedServerAddress);
                this.NotifyOfPropertyChange(() => this.SoapAddress);

                SetupLoopRecorderSoapClient();
            }
        }

        public bool IsAllAudioMuted
        {
            get { return this._isAllAudioMuted; }
            set
            {
                if (value == this._isAllAudioMuted)
                {
                    return;
                }

                this._isAllAudioMuted = value;
                this.NotifyOfPropertyChange(() => this.IsAllAudioMuted);
            }
        }

        public ChannelCriticalErrorsService ChannelCriticalErrorsService { get; private set; }

        /// <summary>
        /// The child model setters only store the new value and notify; they do not stop or dispose
        /// the instance they replace.
        /// </summary>
        public VideoPlayerViewModel VideoPlayerViewModel 
        {
            get => this._videoPlayerViewModel;
            set
            {
                if (object.Equals(value, this._videoPlayerViewModel))
                {
                    return;
                }
                _videoPlayerViewModel = value;
                NotifyOfPropertyChange(() => this.VideoPlayerViewModel);
            }
        }

        public SdiOutputViewModel SdiOutputViewModel 
        {
            get => this._sdiOutputViewModel;
            set
            {
                if (object.Equals(value, this._sdiOutputViewModel))
                {
                    return;
                }
                _sdiOutputViewModel = value;
                NotifyOfPropertyChange(() => this.SdiOutputViewModel);
            }
        }
    }
}
