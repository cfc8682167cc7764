namespace ElreRia.ViewModels
{
    using Caliburn.Micro;
    using global::ElreRia.Events;
    using global::ElreRia.Events.Repository;
    using global::ElreRia.LoopRecorderSOAP;
    using global::ElreRia.Model;
    using global::ElreRia.Model.Interfaces;
    using global::ElreRia.Services.Repository.Interfaces;
    using global::ElreRia.Utils;
    using mResUILibrary.Helpers;
    using ElreRia.ViewModels.Interfaces;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Provides properties and methods that represent the logic behind a server and its functionalities.
    /// Input validation and channel state is handled in this view.
    /// </summary>
    public class ChannelServerViewModel : Screen, IChannelServerViewModel, System.ComponentModel.IDataErrorInfo,
        IHandle<ChannelCountersIncrementedEvent>, IHandle<ChannelManagerIsActiveEvent>, IHandle<SettingsIsActiveEvent>,
        IHandle<EntityAddedEvent<Clipnaming>>, IHandle<EntityDeletedEvent<Clipnaming>>,
        IHandle<EntityAddedEvent<KeyValueMetadata>>, IHandle<EntityDeletedEvent<KeyValueMetadata>>,
        IHandle<EntityUpdatedEvent<Channel>>, IHandle<EntityUpdatedEvent<MetadataProfile>>, IHandle<EntityUpdatedEvent<Server>>,
        IHandle<ResetAllChannelCountersByKeyValueMetadata>
    {
        #region Fields

        private bool _areClipsRunning;
        private Channel _channel;
        private bool _channelNameNeedsToBeUpdatedOnMres;
        private bool _disposed;
        private string _friendlyRecorderState;
        private bool _hasClipnamingError;
        private bool _hasNameError;
        private bool _hasTapeNameError;
        private bool _isChannelOn;
        private bool _isChannelSoapActive;
        private bool _isSettingsOpen;
        private LoopRecorderSOAPPortTypeClient _loopRecorderSoap;
        private Thread _pollingThread;
        private nsCoreState _recorderState;
        private SolidColorBrush _recorderStateColor;
        private int _tapeNameColumn = 1;
        private int _tapeNameElementColumn = 3;
        private bool _tapeNameChanged;
        private volatile bool _runningThread = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelServerViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="channelRepository">The channel repository.</param>
        /// <param name="metadataProfileRepository"></param>
        /// <param name="clipnamingRepository"></param>
        /// <param name="channelCounterRepository"></param>
        /// <param name="channel">The channel.</param>
        public ChannelServerViewModel(IEventAggregator eventAggregator, IChannelRepository channelRepository, IMetadataProfileRepository metadataProfileRepository, IClipnamingRepository clipnamingRepository, IChannelCounterRepository channelCounterRepository, Channel channel)
        {
            // Sets the global application data
            EventAggregator = eventAggregator;
            EventAggregator.Subscribe(this);
            ChannelRepository = channelRepository;
            MetadataProfileRepository = metadataProfileRepository;
            ClipnamingRepository = clipnamingRepository;
            ChannelCounterRepository = channelCounterRepository;
            Channel = channel;

            // Initialize the lists
            ClipnamingCollection = new BindableCollection<Clipnaming>(clipnamingRepository.GetEntities());
            TapeNameKeyValueMetadataCollection = new BindableCollection<KeyValueMetadata>();
            TapeNameMenuItemCollection = new BindableCollection<MenuItem>();
            // Date and Time entries must be added before the tape name menu is built, because the
            // build looks them up with First.
            AvailableBackgroundColors = ColorUtils.GetAvailableChannelBackgroundColors();

            // Add the Date and Time ones if necessary
            AddMetadataFieldIfRequired();

            // Populate the list
            CreateTapeNameMetadataCollection();

            // Start the SOAP polling
            CreateThread();

            // Sets the initial error flags so HasValidationErrors is correct before the view
            // binds. The tape name is not checked here because its change flag is still false.
            ValidateInput("Name");
            ValidateInput("ChannelClipnaming");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the available background colors.
        /// </summary>
        public ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> AvailableBackgroundColors { get; set; }

        /// <summary>
        /// Gets the channel name label.
        /// </summary>
        public string ChannelNameLabel => $"Ch{Channel.ChannelNumber} Name:";

        /// <summary>
        /// Gets or sets the metadata profile repository
        /// </summary>
        public IMetadataProfileRepository MetadataProfileRepository { get; set; }

        /// <summary>
        /// Gets or sets the clipnaming repository
        /// </summary>
        public IClipnamingRepository ClipnamingRepository { get; set; }

        /// <summary>
        /// Gets the channel counter repository.
        /// </summary>
        /// <value>
        /// The channel counter repository.
        /// </value>
        public IChannelCounterRepository ChannelCounterRepository { get; private set; }

        /// <summary>
        /// Gets or sets the tape name element column.
        /// </summary>
        public int TapeNameElementColumn
        {
            get => _tapeNameElementColumn;
            set
            {
                if (value == _tapeNameElementColumn)
                    return;

                _tapeNameElementColumn = value;

                // Determine which value is first in the tape name: the counter or the element and update the value in the database
                updateTapeNameElementFirst();
                // Both columns are notified because a swap changes them together.
                NotifyOfPropertyChange(() => TapeNameColumn);
                NotifyOfPropertyChange(() => TapeNameElementColumn);
            }
        }

        /// <summary>
        /// Gets or sets the tape name column.
        /// </summary>
        public int TapeNameColumn
        {
            get => _tapeNameColumn;
            set
            {
                if (value == _tapeNameColumn)
                    return;

                _tapeNameColumn = value;

                // Determine which value is first in the tape name: the counter or the element and update the value in the database
                updateTapeNameElementFirst();
                NotifyOfPropertyChange(() => TapeNameColumn);
                NotifyOfPropertyChange(() => TapeNameElementColumn);
            }
        }

        #region Validation

        /// <summary>
        /// Gets a value indicating whether [the channel name has an error].
        /// </summary>
        public bool HasNameError
        {
            get => _hasNameError;
            set
            {
                if (value == _hasNameError)
                    return;

                _hasNameError = value;
                NotifyOfPropertyChange(() => HasNameError);
                NotifyOfPropertyChange(() => HasValidationErrors);
                // The event is published only when the flag actually changes. HasValidationErrors
                // is the OR of the three error flags.
                EventAggregator.PublishOnUIThreadAsync(new ChannelHasValidationErrorsUpdatedEvent(Channel));
            }
        }

        /// <summary>
        /// Gets a value indicating whether [the channel clipnaming has an error].
        /// </summary>
        public bool HasClipnamingError
        {
            get => _hasClipnamingError;
            set
            {
                if (value == _hasClipnamingError)
                    return;

                _hasClipnamingError = value;
                NotifyOfPropertyChange(() => HasClipnamingError);
                NotifyOfPropertyChange(() => HasValidationErrors);
                EventAggregator.PublishOnUIThreadAsync(new ChannelHasValidationErrorsUpdatedEvent(Channel));
            }
        }

        /// <summary>
        /// Gets a value indicating whether [the channel tape name has an error].
        /// </summary>
        public bool HasTapeNameError
        {
            get => _hasTapeNameError;
            set
            {
                if (value == _hasTapeNameError)
                    return;

                _hasTapeNameError = value;
                NotifyOfPropertyChange(() => HasTapeNameError);
                NotifyOfPropertyChange(() => HasValidationErrors);
                EventAggregator.PublishOnUIThreadAsync(new ChannelHasValidationErrorsUpdatedEvent(Channel));
            }
        }

        /// <summary>
        /// Determines whether [the clipnaming collection is empty] [or not].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [the clipnaming collection is empty]; otherwise, <c>false</c>.
        /// </value>
        public bool IsClipnamingCollectionEmpty => !ClipnamingCollection.Any();

        #endregion

        /// <summary>
        /// Gets the friendly name of the recorder state.
        /// </summary>
        public string FriendlyRecorderState
        {
            get => _friendlyRecorderState;
            set
            {
                if (value == _friendlyRecorderState)
                    return;

                _friendlyRecorderState = value;
                NotifyOfPropertyChange(() => FriendlyRecorderState);
            }
        }

        /// <summary>
        /// Gets the state of the recorder.
        /// </summary>
        public nsCoreState RecorderState
        {
            get => _recorderState;
            private set
            {
                // There is no equality check, so every poll refreshes the state text, the colour
                // and IsChannelOn bindings.
                _recorderState = value;
                UpdateRecorderStateUi();
                NotifyOfPropertyChange(() => RecorderState);
                NotifyOfPropertyChange(() => IsChannelOn);
            }
        }

        /// <summary>
        /// Gets the color of the recorder state.
        /// </summary>
        public SolidColorBrush RecorderStateColor
        {
            get => _recorderStateColor;
            private set
            {
                if (Equals(value, _recorderStateColor))
                    return;

                _recorderStateColor = value;
                NotifyOfPropertyChange(() => RecorderStateColor);
            }
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        public Color BackgroundColor
        {
            get => Channel.BackgroundColor.ConvertHexStringToColor();
            set
            {
                // The colour is stored as Color.ToString(), the "#AARRGGBB" form, e.g. opaque red
                // is "#FFFF0000". The comparison is an exact string match.
                if (value.ToString().Equals(Channel.BackgroundColor))
                    return;

                Channel.BackgroundColor = value.ToString();
                NotifyOfPropertyChange(() => BackgroundColor);
                UpdateEntityOnDatabase();
            }
        }

        /// <summary>
        /// Gets or sets whether the channel is on or off.
        /// </summary>
        public bool IsChannelOn
        {
            get => _isChannelOn;
            set
            {
                if (value == _isChannelOn)
                    return;

                // The new value is kept only if the user answers Yes and the SOAP call returns
                // without an exception. Otherwise the field keeps its old value. The decision uses
                // the old value: off means resume, on means pause.
                if (!UpdateServerStatusService())
                    return;
                _isChannelOn = value;
                NotifyOfPropertyChange(() => IsChannelOn);
            }
        }

        /// <summary>
        /// Gets or sets whether the channel web service is available or not.
        /// </summary>
        public bool IsChannelSoapActive
        {
            get => _isChannelSoapActive;
            set
            {
                if (value == _isChannelSoapActive)
                    return;

                _isChannelSoapActive = value;
                UpdateRecorderStateUi();
                NotifyOfPropertyChange(() => IsChannelSoapActive);
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are validation errors.
        /// </summary>
        /// <value>
        /// <c>true</c> if [has validation errors]; otherwise, <c>false</c>.
        /// </value>
        public bool HasValidationErrors => HasEntityViewModelErrors();

        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Gets or sets the channel repository.
        /// </summary>
        public IChannelRepository ChannelRepository { get; set; }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        public Channel Channel
        {
            get => _channel;
            private set
            {
                if (Equals(value, _channel))
                    return;

                _channel = value;
                NotifyOfPropertyChange(() => Channel);
            }
        }

        /// <summary>
        /// Gets or sets the name of the channel.
        /// </summary>
        public string Name
        {
            get => Channel.Name;
            set
            {
                if (value == Channel.Name)
                    return;

                Channel.Name = value;
                NotifyOfPropertyChange(() => Name);

                // Update on MRes
                SetChannelNameOnMres();

                // Update on database
                UpdateChannelNameOnDatabase();
            }
        }

        /// <summary>
        /// Gets or sets the tape name.
        /// </summary>
        public string TapeName
        {
            get => Channel.TapeName;
            set
            {
                if (value == Channel.TapeName)
                    return;

                Channel.TapeName = value;
                // The change event is published before bindings are notified and before the
                // database write.
                EventAggregator.PublishOnUIThreadAsync(new ChannelHasTapeNameChangesUpdatedEvent(Channel));
                NotifyOfPropertyChange(() => TapeName);
                UpdateEntityOnDatabase();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get => Channel.IsVisible;
            set
            {
                if (value == Channel.IsVisible)
                    return;

                Channel.IsVisible = value;
                NotifyOfPropertyChange(() => IsVisible);
                UpdateEntityOnDatabase();
            }
        }

        /// <summary>
        /// Gets or sets the metadata collection for the tape name.
        /// </summary>
        public BindableCollection<KeyValueMetadata> TapeNameKeyValueMetadataCollection { get; set; }

        /// <summary>
        /// Gets or sets the menu item collection for the tape name.
        /// </summary>
        public BindableCollection<MenuItem> TapeNameMenuItemCollection { get; set; }

        /// <summary>
        /// Gets or sets the tape name element.
        /// </summary>
        public KeyValueMetadata TapeNameKeyValueMetadata
        {
            get => Channel.TapeNameElement;
            set
            {
                if (Equals(value, Channel.TapeNameElement))
                    return;

                Channel.TapeNameElement = value;
                NotifyOfPropertyChange(() => TapeNameKeyValueMetadata);
                // TapeName depends on the element, so its binding is refreshed too. The menu is
                // rebuilt after saving so the header shows the new choice.
                NotifyOfPropertyChange(() => TapeName);
                UpdateEntityOnDatabase();
                CreateTapeNameMetadataCollection();
            }
        }

        /// <summary>
        /// Gets or sets the clipnaming collection.
        /// </summary>
        public BindableCollection<Clipnaming> ClipnamingCollection { get; set; }

        /// <summary>
        /// Gets or sets the channel clipnaming.
        /// </summary>
        public Clipnaming ChannelClipnaming
        {
            get => Channel.Clipnaming;
            set
            {
                if (Equals(value, Channel.Clipnaming))
                    return;

                Channel.Clipnaming = value;
                NotifyOfPropertyChange(() => ChannelClipnaming);
                UpdateEntityOnDatabase();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates the tape name.
        /// </summary>
        public bool ValidateTapeName()
        {
            // Only marks a pending change. The check itself runs on the next
            // ValidateInput("TapeName").
            _tapeNameChanged = true;
            return true;
        }

        /// <summary>
        /// Executes the command resume.
        /// </summary>
        public bool ExecuteResumeChannel()
        {
            try
            {
                // Any exception, including one from a client that was never created, is logged and
                // reported as false.
                _loopRecorderSoap.ResumeService(new ResumeService());
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error($"Error requesting to restart channel in channel {Name} - {exception.Message}");
                return false;
            }
        }

        /// <summary>
        /// Executes the command pause.
        /// </summary>
        public bool ExecutePauseChannel()
        {
            try
            {
                _loopRecorderSoap.PauseService(new PauseService());
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error($"Error requesting to pause channel in channel {Name} - {exception.Message}");
                return false;
            }
        }

        /// <summary>
        /// Gets the <see cref="System.String" /> with the specified column name.
        /// </summary>
        /// <value>
        /// The <see cref="System.String" />.
        /// </value>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public string this[string columnName] => ValidateInput(columnName);

        /// <summary>
        /// There is no object-level error. Errors are reported per property through the indexer.
        /// </summary>
        public string Error => string.Empty;

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region IHandle ChannelCountersIncrementedEvent

        public Task HandleAsync(ChannelCountersIncrementedEvent message, CancellationToken cancellationToken)
        {
            // Just update the tape name
            NotifyOfPropertyChange(() => TapeName);
            return Task.CompletedTask;
        }

        #endregion

        #region IHandle ChannelManagerIsActiveEvent

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public Task HandleAsync(ChannelManagerIsActiveEvent message, CancellationToken cancellationToken)
        {
            // Leaving settings stops recorder polling. Name syncing goes on.
            _isSettingsOpen = false;
            return Task.CompletedTask;
        }

        #endregion

        #region IHandle Repository Events

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public Task HandleAsync(EntityAddedEvent<Clipnaming> message, CancellationToken cancellationToken)
        {
            ClipnamingCollection.Add(message.Entity);
            // The computed emptiness flag does not notify itself, so every add and remove must
            // raise it here.
            NotifyOfPropertyChange(() => IsClipnamingCollectionEmpty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public Task HandleAsync(EntityAddedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            // FreeLabel entries are never offered as tape name elements.
            if (message.Entity.MetadataValueType != MetadataValueType.FreeLabel)
            {
                TapeNameKeyValueMetadataCollection.Add(message.Entity);
                CreateTapeNameMetadataCollection();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public Task HandleAsync(EntityDeletedEvent<Clipnaming> message, CancellationToken cancellationToken)
        {
            ClipnamingCollection.Remove(message.Entity);
            NotifyOfPropertyChange(() => IsClipnamingCollectionEmpty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public Task HandleAsync(EntityDeletedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            TapeNameKeyValueMetadataCollection.Remove(x => x.Id == message.Entity.Id);
            // The fallback to index 0 requires at least one remaining entry.
            if (TapeNameKeyValueMetadata == null)
                TapeNameKeyValueMetadata = TapeNameKeyValueMetadataCollection[0];
            CreateTapeNameMetadataCollection();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<Channel> message, CancellationToken cancellationToken)
        {
            // Events for other channels are ignored.
            if (message.Entity.Id != Channel.Id)
                return Task.CompletedTask;

            // This will internally run the Clipnaming converter
            NotifyOfPropertyChange(() => ChannelClipnaming);
            // Notify the channel name has changed
            NotifyOfPropertyChange(() => Name);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<MetadataProfile> message, CancellationToken cancellationToken)
        {
            NotifyOfPropertyChange(() => TapeName);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when [entity updated].
        /// </summary>
        /// <param name="message">The <see cref="EntityUpdatedEvent{TEntity}"/> instance containing the event data.</param>
        public Task HandleAsync(EntityUpdatedEvent<Server> message, CancellationToken cancellationToken)
        {
            // The client is rebuilt with the server's current address, but only for this channel's
            // server.
            if (Channel.Server != null && message.Entity.Id == Channel.Server.Id)
                ValidateChannelConfiguration();
            return Task.CompletedTask;
        }

        #endregion

        #region Handle ResetAllChannelCountersByKeyValueMetadataEvent

        public Task HandleAsync(ResetAllChannelCountersByKeyValueMetadata message, CancellationToken cancellationToken)
        {
            NotifyOfPropertyChange(() => TapeName);
            return Task.CompletedTask;
        }

        #endregion

        #region Handle SettingsIsActiveEvent
        public Task HandleAsync(SettingsIsActiveEvent message, CancellationToken cancellationToken)
        {
            _isSettingsOpen = true;
            return Task.CompletedTask;
        }
        #endregion

        #region Overriden methods

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Loading the view counts as settings open. This gates recorder polling and tape name
            // validation, but not name syncing.
            _isSettingsOpen = true;
        }

        #endregion

        #region OnClick methods

        /// <summary>
        /// Switches the tape name order, from Element,Counter to Counter,Element and vice versa.
        /// </summary>
        public void SwitchTapeNameOrder()
        {
            // Swap the columns around.
            var temp = TapeNameElementColumn;
            // Between the two assignments both columns are equal, e.g. 1 and 1, so the first save
            // stores TapeNameElementFirst as false. The second assignment, e.g. 3 against 1,
            // stores true.
            TapeNameElementColumn = TapeNameColumn;
            TapeNameColumn = temp;

            ValidateInput("TapeName");
        }

        public void GoToClipnamingSettings()
        {
            EventAggregator.PublishOnUIThreadAsync(new GoToClipnamingSettingsEvent());
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Updates the channel name on database.
        /// </summary>
        private void UpdateChannelNameOnDatabase()
        {
            ChannelRepository.UpdateChannelName(Channel);
        }

        /// <summary>
        /// Pauses the service channel.
        /// </summary>
        private bool PauseServiceChannel()
        {
            var message = $"Do you want to pause channel {Name}?";
            // The flag comes from the last poll, so it can lag by about one polling interval.
            if (_areClipsRunning)
                message += "\n\nWarning: CLIPS ARE RECORDING AND PAUSING THE CHANNEL WILL INTERRUPT THESE RECORDINGS!";

            var result = MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Warning);

            // Only Yes proceeds, and No and Cancel both abort. The SOAP call runs only after Yes.
            return result == MessageBoxResult.Yes && ExecutePauseChannel();
        }

        /// <summary>
        /// Resumes the service channel.
        /// </summary>
        private bool ResumeServiceChannel()
        {
            var result = MessageBoxHelper.ShowYesNoCancel($"Do you want to restart channel {Name}?", MessageBoxImage.Warning);

            return result == MessageBoxResult.Yes && ExecuteResumeChannel();
        }

        /// <summary>
        /// Sets the name of the channel on MRes.
        /// </summary>
        private void SetChannelNameOnMres()
        {
            // The flag is raised before the call and cleared only after SetName returns. An
            // inactive connection or a thrown exception leaves it set, so the polling loop
            // retries.
            _channelNameNeedsToBeUpdatedOnMres = true;

            try
            {
                if (!IsChannelSoapActive)
                    return;

                _loopRecorderSoap.SetName(new SetName { name = Channel.Name });
                _channelNameNeedsToBeUpdatedOnMres = false;
            }
            catch (Exception)
            {
                _channelNameNeedsToBeUpdatedOnMres = true;
            }
        }

        /// <summary>
        /// Updates the server status service.
        /// </summary>
        private bool UpdateServerStatusService()
        {
            // Pauses
            if (!IsChannelOn)
                return ResumeServiceChannel();

            // Resumes
            return PauseServiceChannel();
        }

        /// <summary>
        /// Updates the user interface to show the current recorder state and color
        /// </summary>
        private void UpdateRecorderStateUi()
        {
            // Queued because the polling thread calls this. The state and connection flag are read
            // when the delegate runs, not when it is queued.
            Execute.BeginOnUIThread(() =>
            {
                RecorderStateColor = RecorderStateHelper.ConvertStateToSolidColorBrush(RecorderState);
                FriendlyRecorderState = IsChannelSoapActive ? RecorderStateHelper.GetCoreStateString(RecorderState) : "No connection";
            });
        }

        /// <summary>
        /// Creates the thread for constant update of UI with a 500 ms interval.
        /// </summary>
        private void CreateThread()
        {
            // The SOAP client is created before the thread starts, so the first pass can use it.
            ValidateChannelConfiguration();

            // As a background thread it does not keep the process alive on exit.
            _pollingThread = new Thread(UpdateStateFromServerWebService)
            {
                IsBackground = true,
                Name = $"ChannelServerViewModel Thread {Channel.Name}"
            };
            _pollingThread.Start();
        }

        /// <summary>
        /// Updates the state from server web service.
        /// </summary>
        private void UpdateStateFromServerWebService()
        {
            // Runs until Dispose clears _runningThread. Each pass first syncs the channel name. It
            // reads the recorder state and clip activity only while settings are open and a SOAP
            // client exists.
            while (_runningThread)
            {
                try
                {
                    // This will only succeed if the SOAP site is responding
                    GetChannelNameFromMres();

                    // Only track this if the settings are open
                    if (!_isSettingsOpen || _loopRecorderSoap == null)
                    {
                        // The continue still runs the finally block, which sleeps again. An idle
                        // pass therefore waits about 500 + 500 = 1000 ms.
                        Thread.Sleep(500);
                        continue;
                    }

                    // Even though the Thread has a flag to know whether it should continue, we check in a few more places to make it stop faster when it's supposed to close.
                    if (!_runningThread)
                        break;

                    // Get the channel's recorder state
                    var state = _loopRecorderSoap.RecorderInfo(new RecorderInfo());
                    RecorderState = state.state;
                    IsChannelSoapActive = true;

                    // Manually set it on because RecorderState also automatically sets it true/false
                    _isChannelOn =
                      RecorderState != nsCoreState.CoreStatePaused &&
                      RecorderState != nsCoreState.CoreStateStoppedWithPause;
                    // The field is written directly above because the IsChannelOn setter asks the
                    // user to confirm and then sends pause or resume. Polling must only mirror the
                    // server. The channel counts as on in every state except CoreStatePaused and
                    // CoreStateStoppedWithPause.
                    NotifyOfPropertyChange(() => IsChannelOn);

                    if (!_runningThread)
                        break;

                    // Loops through the clips to check if they're recording.
                    AreClipsRunning();
                }
                catch (Exception)
                {
                    // Any failure in the pass, including RecorderInfo or the clip list, marks the
                    // channel off, unreachable and in error. The fields are written directly, so
                    // no confirmation dialog appears.
                    _areClipsRunning = false;
                    _isChannelOn = false;
                    NotifyOfPropertyChange(() => IsChannelOn);
                    IsChannelSoapActive = false;
                    RecorderState = nsCoreState.CoreStateError;
                }
                finally
                {
                    // This is shared by both "streams"
                    Thread.Sleep(500);
                }
            }
        }

        private void AreClipsRunning()
        {
            var clips = _loopRecorderSoap.ClipCreationClipList(new ClipCreationClipList() { states = new[] { ClipState.ClipStateRunning, ClipState.ClipStateStarting } });
            // Running or starting clips count as recording, and one clip id is enough.
            _areClipsRunning = clips.clipIds.Any();
        }

        /// <summary>
        /// Gets the name of the channel from MRes.
        /// </summary>
        private void GetChannelNameFromMres()
        {
            // While a local rename has not reached the server, the rename is pushed instead of
            // pulled. This keeps the server's old name from overwriting the user's edit.
            if (_channelNameNeedsToBeUpdatedOnMres)
            {
                SetChannelNameOnMres();
                return;
            }

            try
            {
                if (_loopRecorderSoap == null)
                    return;
                var name = _loopRecorderSoap.GetName(new GetName());
                // This assignment goes through the Name setter on the polling thread. A differing
                // name is sent back to the server and written to the database. An equal name
                // returns early.
                Name = name.name;
            }
            catch (Exception)
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// Updates the tape name element first.
        /// </summary>
        private void updateTapeNameElementFirst()
        {
            // A higher tape name column means the element comes first. With the defaults of 1 and
            // 3 the flag is false; after a swap it is true.
            if (_tapeNameColumn > _tapeNameElementColumn)
                Channel.TapeNameElementFirst = true;
            else
                Channel.TapeNameElementFirst = false;

            UpdateEntityOnDatabase();
        }

        /// <summary>
        /// Has the entity view model's errors.
        /// </summary>
        private bool HasEntityViewModelErrors()
        {
            return HasNameError || HasClipnamingError || HasTapeNameError;
        }


        /// <summary>
        /// Validates the channel configuration 
        /// </summary>
        private void ValidateChannelConfiguration()
        {
            try
            {
                // Building the client does not contact the server, so IsChannelSoapActive only
                // means a client exists. A null server or a bad address lands in the catch. The
                // endpoint name must exist in the application configuration.
                _loopRecorderSoap = new LoopRecorderSOAPPortTypeClient("LoopRecorderSOAP", Channel.Server.ServerAddress.GetSoapAddress(Channel.ChannelNumber));
                IsChannelSoapActive = true;
                // The state stays Unknown until the first successful poll replaces it.
                RecorderState = nsCoreState.CoreStateUnknown;
            }
            catch (Exception)
            {
                RecorderState = nsCoreState.CoreStateError;
                IsChannelSoapActive = false;
            }
        }

        /// <summary>
        /// Validates the input.
        /// </summary>
        private string ValidateInput(string columnName)
        {
            var currentError = string.Empty;

            switch (columnName)
            {
                case "Name":
                    HasNameError = GetNameError(ref currentError);
                    NotifyOfPropertyChange(() => TapeName);
                    break;
                case "ChannelClipnaming":
                    HasClipnamingError = GetClipnamingError(ref currentError);
                    break;
                case "TapeName":
                    // Tape name uniqueness is checked only while settings are open and after
                    // ValidateTapeName raised the change flag. The flag is consumed here.
                    // Otherwise an empty string is returned and HasTapeNameError keeps its
                    // previous value.
                    if (_isSettingsOpen && _tapeNameChanged)
                    {
                        HasTapeNameError = GetTapeNameError(ref currentError);
                        _tapeNameChanged = false;
                    }
                    break;
            }
            return currentError;
        }

        /// <summary>
        /// Gets the clipnaming error.
        /// </summary>
        /// <param name="currentError">The current error.</param>
        private bool GetClipnamingError(ref string currentError)
        {
            var result = false;

            if (ChannelClipnaming == null)
            {
                currentError = "Please select Clip Naming";
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Gets the name error.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        private bool GetNameError(ref string errorMessage)
        {
            // An empty or null name is reported before the uniqueness lookup, so the repository is
            // only asked about non-empty names.
            var result = false;

            // Check if it's valid
            if (string.IsNullOrEmpty(Name))
            {
                errorMessage = "Please fill Name";
                result = true;
            }
            else if (ChannelRepository.EntityNameAlreadyExists(Channel))
            {
                errorMessage = "Name already exists";
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Gets the name error.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        private bool GetTapeNameError(ref string errorMessage)
        {
            var result = false;

            // Get what the tape name will look like
            var tapeNameString = NamingHelper.GetTapeNameToString(Channel, ChannelCounterRepository);

            // Check if its unique with all the other tape names
            if (!InputValidationHelper.IsTapeNameUnique(Channel, ChannelCounterRepository, ChannelRepository, tapeNameString))
            {
                errorMessage = "Tape Name already exists";
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Adds the date metadata field if necessary.
        /// </summary>
        private void AddMetadataFieldIfRequired()
        {
            // Both checks read only the first profile. A missing entry is added only when the
            // channel has a tape name element, and it goes into that element's profile. The stored
            // Value is the enum name, e.g. "MMDDYYYY" or "HHMM".
            if (MetadataProfileRepository.GetEntities().First().MetadataCollection.Count(x => x.MetadataType == MetadataType.Date) == 0)
            {
                // Add a date field
                var dateElement = new KeyValueMetadata { MetadataType = MetadataType.Date, Value = Enum.GetName(typeof(Date), Date.MMDDYYYY), Name = "Date", MetadataValueType = MetadataValueType.Fixed, Index = -2 };
                if (Channel.TapeNameElement != null)
                    MetadataProfileRepository.AddKeyValueMetadata(
                        Channel.TapeNameElement.MetadataProfile,
                        dateElement);
            }

            if (MetadataProfileRepository.GetEntities().First().MetadataCollection.Count(x => x.MetadataType == MetadataType.Time) == 0)
            {
                // Add a time field
                var timeElement = new KeyValueMetadata { MetadataType = MetadataType.Time, Value = Enum.GetName(typeof(Time), Time.HHMM), Name = "Time", MetadataValueType = MetadataValueType.Fixed, Index = -2 };
                if (Channel.TapeNameElement != null)
                    MetadataProfileRepository.AddKeyValueMetadata(
                        Channel.TapeNameElement.MetadataProfile,
                        timeElement);
            }
        }

        /// <summary>
        /// Adds the tape metadata field.
        /// </summary>
        /// <param name="selectedMenuItem">The selected menu item.</param>
        /// <param name="metadataType">Type of the metadata.</param>
        private void AddTapeMetadataField(ref ParentMenuItem selectedMenuItem, MetadataType metadataType)
        {



            if (metadataType == MetadataType.UserCreated)
            {
                // Get all KeyValueMetadatas with MetadataType == UserCreated and add a MenuItem for each. Then if the tape name metadata gets saved from the database, it will be in the dropdown.
                foreach (var keyValueMetadata in MetadataProfileRepository.GetEntities().First().MetadataCollection)
                {
                    if (keyValueMetadata.MetadataType == metadataType)
                    {

                        // Add a MenuItem with all the values inside of it
                        var item = new MenuItem { Header = keyValueMetadata.Name };
                        selectedMenuItem.Items.Add(item);
                    }
                    TapeNameKeyValueMetadataCollection.Add(keyValueMetadata);
                }
            }
            else
            {
                // This will be traceable through the MetadataType so it doesn't need a textbox like the UserCreated items do.
                TapeNameKeyValueMetadataCollection.Add(
                    MetadataProfileRepository.GetEntities().First().MetadataCollection.First(x => x.MetadataType == metadataType));
            }

            // Then add all the options for a Date
            if (metadataType == MetadataType.Date)
            {
                // Submenu headers are the enum names, the same strings IsDateItem and IsTimeItem
                // match when an item is clicked.
                var menuItemParent = new ParentMenuItem("Date");
                menuItemParent.Margin = new Thickness(-5, 0, 0, 0);
                foreach (var date in Enum.GetValues(typeof(Date)))
                {
                    var item = new MenuItem { Header = date.ToString() };
                    menuItemParent.Items.Add(item);
                }
                selectedMenuItem.Items.Add(menuItemParent);
                return;
            }

            // Then add all the options for a Time
            if (metadataType == MetadataType.Time)
            {
                var menuItemParent = new ParentMenuItem("Time");
                menuItemParent.Margin = new Thickness(-5, 0, 0, 0);
                foreach (var time in Enum.GetValues(typeof(Time)))
                {
                    var item = new MenuItem { Header = time.ToString() };
                    menuItemParent.Items.Add(item);
                }
                selectedMenuItem.Items.Add(menuItemParent);
                return;
            }

            // Then add all the menuItems that weren't UserCreated
            if (metadataType != MetadataType.UserCreated)
            {
                var item = new MenuItem { Name = metadataType.ToString(), Header = metadataType.ToString() };
                selectedMenuItem.Items.Add(item);
            }
        }

        /// <summary>
        /// Creates the tape name metadata collection.
        /// </summary>
        private void CreateTapeNameMetadataCollection()
        {
            // Store if there was something selected previously
            Guid? selectedTapeNameId = null;

            // Clear the collections
            TapeNameKeyValueMetadataCollection.Clear();
            TapeNameMenuItemCollection.Clear();

            // The selection is taken from the channel's stored id, not from the entity, so it can
            // be matched against the rebuilt collection.
            selectedTapeNameId = Channel.TapeNameElementId.HasValue ? new Guid(Channel.TapeNameElementId.ToString()) : (Guid?) null;
            ParentMenuItem menuItemParent;

            // The top header shows "None" with no element, and the chosen format for Date or Time,
            // e.g. "MMDDYYYY". For any other element it shows the element's name.
            if (TapeNameKeyValueMetadata == null)
                menuItemParent = new ParentMenuItem("None");
            else if (TapeNameKeyValueMetadata.MetadataType == MetadataType.Date || TapeNameKeyValueMetadata.MetadataType == MetadataType.Time)
                menuItemParent = new ParentMenuItem(TapeNameKeyValueMetadata.Value);
            else
                menuItemParent = new ParentMenuItem(TapeNameKeyValueMetadata.Name);

            // Add the click handler
            menuItemParent.Click += OnTapeNameMenuItemClick;

            // Creates the menu item collection
            AddTapeMetadataField(ref menuItemParent, MetadataType.None);
            // The call order sets the menu order, with UserCreated entries last. Every type other
            // than UserCreated must have an entry in the first metadata profile, because First
            // throws when it is missing.
            AddTapeMetadataField(ref menuItemParent, MetadataType.Act);
            AddTapeMetadataField(ref menuItemParent, MetadataType.Cam);
            AddTapeMetadataField(ref menuItemParent, MetadataType.Iso);
            AddTapeMetadataField(ref menuItemParent, MetadataType.Scene);
            AddTapeMetadataField(ref menuItemParent, MetadataType.Take);
            AddTapeMetadataField(ref menuItemParent, MetadataType.Date);
            AddTapeMetadataField(ref menuItemParent, MetadataType.Time);
            AddTapeMetadataField(ref menuItemParent, MetadataType.UserCreated);

            // Add the click handlers
            foreach (var obj in menuItemParent.Items)
            {
                // Date and Time are nested ParentMenuItems and need their own handler. These
                // handlers are detached again in RemoveTapeNameMenuClickHandlers.
                if (obj is ParentMenuItem)
                    ((ParentMenuItem)obj).Click += OnTapeNameMenuItemClick;
            }

            // Re-selection below goes through the TapeNameKeyValueMetadata setter. If the found
            // entry is not equal to the current one, it saves the channel and rebuilds this menu
            // once more. An id no longer in the collection selects null.
            TapeNameMenuItemCollection.Add(menuItemParent);

            // Reselect whatever was selected before the list was cleared
            if (selectedTapeNameId != null)
                TapeNameKeyValueMetadata = TapeNameKeyValueMetadataCollection
                                               .FirstOrDefault(x => x.Id == (Guid)selectedTapeNameId);
        }

        /// <summary>
        /// Removes the click handler on the menu items to make the class dispose correctly
        /// </summary>
        private void RemoveTapeNameMenuClickHandlers()
        {
            // Make sure the delegates are removed (to make it dispose correctly)

            if (TapeNameMenuItemCollection == null)
                return;

            foreach (var item in TapeNameMenuItemCollection)
            {
                foreach (var innerItem in item.Items)
                {
                    var parentMenuItem = innerItem as ParentMenuItem;
                    if (parentMenuItem != null)
                        parentMenuItem.Click -= OnTapeNameMenuItemClick;
                }
            }
        }

        /// <summary>
        /// Determines whether this instance is date item the specified value.
        /// </summary>
        private bool IsDateItem(string value)
        {
            // Enum.IsDefined with a string matches a declared member name exactly, including case.
            return Enum.IsDefined(typeof(Date), value);
        }

        /// <summary>
        /// Determines whether this instance is time item the specified value.
        /// </summary>
        private bool IsTimeItem(string value)
        {
            return Enum.IsDefined(typeof(Time), value);
        }

        /// <summary>
        /// Called when [tape name menu item click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="routedEventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnTapeNameMenuItemClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // The handler sits on parent items, so OriginalSource is used to find the item
            // actually clicked.
            if (!(routedEventArgs.OriginalSource is MenuItem))
                return;

            // Get header
            var menuItem = (MenuItem)routedEventArgs.OriginalSource;

            // A format header such as "MMDDYYYY" maps to the element named "Date" or "Time". The
            // collection must contain an entry with the resulting name, or First throws.
            var elementName = menuItem.Header.ToString();
            // Get whether the Date or Time enums contain the elementName in question.
            if (IsDateItem(menuItem.Header.ToString()))
                elementName = "Date";
            else if (IsTimeItem(menuItem.Header.ToString()))
                elementName = "Time";

            // Update tape name selection
            TapeNameKeyValueMetadata = TapeNameKeyValueMetadataCollection.First(x => x.Name == elementName);

            // No assignment operators for Date and Time because the menu item option must remain an item inside of Date or Time.
            if (IsDateItem(menuItem.Header.ToString()) || IsTimeItem(menuItem.Header.ToString()))
            {
                // The format becomes the element's Value, and the menu is rebuilt so the parent
                // header shows it.
                TapeNameKeyValueMetadata.Value = menuItem.Header.ToString();
                CreateTapeNameMetadataCollection();
            }
        }

        /// <summary>
        /// Updates the on database.
        /// </summary>
        private void UpdateEntityOnDatabase()
        {
            // Update on database
            ChannelRepository.UpdateEntity(Channel);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (_disposed)
                return;

            if (disposing)
            {
                // Dispose managed resources.
                _runningThread = false;
                // Clearing _runningThread lets the polling loop end after its current sleep, up to
                // about one second. The thread is not joined.
                RemoveTapeNameMenuClickHandlers();
                // After unsubscribing, the aggregator no longer delivers events to this instance.
                EventAggregator.Unsubscribe(this);
            }
            _disposed = true;
        }

        #endregion
    }
}
