/*
 * Presents one server and its channels for editing and monitoring, with one child view model per
 * channel. The constructor builds the children from the entity's channels, attaches a
 * property-changed handler to each, and then runs validation for Name and ServerAddress.
 * Aggregator events filtered by server Id add or remove children, attaching and detaching that
 * same handler. Choosing a new channel count asks the server repository to add or delete channels.
 * The error flags for name, address and channels together form the combined validation state, and
 * the pause-all and start-all commands act only on children that match two shared predicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using mResUILibrary.Helpers;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using Caliburn.Micro;

namespace ElreRia.ViewModels
{
    public class ServerViewModel : NamedEntityViewModel<Server>,
        IHandle<AddedChannelsToExistingServerEvent>,
        IHandle<ChannelHasValidationErrorsUpdatedEvent>,
        IHandle<ChannelHasTapeNameChangesUpdatedEvent>,
        IHandle<DeletedChannelsFromExistingServerEvent>,
        IServerViewModel
    {
        /// <summary>
        /// The channel, metadata profile and clipnaming repositories are only passed on to each
        /// ChannelServerViewModel; the counter repository is passed on and also used directly when
        /// channels are added or deleted; the storage connection repository is used only when the
        /// server is deleted.
        /// </summary>
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly IChannelRepository _channelRepository;
        private readonly IClipnamingRepository _clipnamingRepository;
        private readonly IMetadataProfileRepository _metadataProfileRepository;
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;
        /// <summary>
        /// Each entry has OnChannelServerViewModelPropertyChanged attached, so any code that
        /// removes an entry must detach it to keep the pause/start state in step.
        /// </summary>
        private BindableCollection<IChannelServerViewModel> _channelServerViewModelCollection;
        private bool _disposed;
        private bool _hasChannelError;
        private bool _hasServerAddressError;
        /// <summary>
        /// The count selected in the view, which can differ from Entity.Channels.Count until the
        /// repository has added or deleted channels.
        /// </summary>
        private int _numberOfChannels;
        private BindableCollection<int> _numberOfChannelsCollection;

        public ServerViewModel(IEventAggregator eventAggregator,
            Server entity,
            IChannelRepository channelRepository,
            IMetadataProfileRepository metadataProfileRepository,
            IClipnamingRepository clipnamingRepository,
            IServerRepository repository,
            IChannelCounterRepository channelCounterRepository,
            IServerStorageConnectionRepository serverStorageConnectionRepository)
            : base(eventAggregator, entity, repository, "Server")
        {
            _channelRepository = channelRepository;
            _metadataProfileRepository = metadataProfileRepository;
            _clipnamingRepository = clipnamingRepository;
            _channelCounterRepository = channelCounterRepository;
            _serverStorageConnectionRepository = serverStorageConnectionRepository;


            // Maximum of 8 channels for each server
            NumberOfChannelsCollection = new BindableCollection<int> {1, 2, 3, 4, 5, 6, 7, 8};
            // The field is set directly because the property setter would call
            // UpdateChannelNumberForServer and change the database during construction.
            _numberOfChannels = Entity.Channels.Count;


            // The collection must exist before CreateChannelServerViewModelCollection, which adds
            // to it.
            ChannelServerViewModelCollection = new BindableCollection<IChannelServerViewModel>();
            CreateChannelServerViewModelCollection();


            // Runs after the children exist, because each ValidateInput call also recomputes
            // HasChannelError from them and updates the border colour.
            ValidateInput("Name");
            ValidateInput("ServerAddress");
        }

        public BindableCollection<int> NumberOfChannelsCollection
        {
            get { return _numberOfChannelsCollection; }
            set
            {
                if (Equals(value, _numberOfChannelsCollection))
                {
                    return;
                }
                _numberOfChannelsCollection = value;
                NotifyOfPropertyChange(() => NumberOfChannelsCollection);
            }
        }

        public bool HasServerAddressError
        {
            get { return _hasServerAddressError; }
            set
            {
                if (value == _hasServerAddressError)
                {
                    return;
                }
                _hasServerAddressError = value;
                NotifyOfPropertyChange(() => HasServerAddressError);
                // The combined error flag is raised as well, because HasEntityViewModelErrors
                // includes this flag.
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public bool HasChannelError
        {
            get { return _hasChannelError; }
            set
            {
                if (value == _hasChannelError)
                {
                    return;
                }
                _hasChannelError = value;
                NotifyOfPropertyChange(() => HasChannelError);
                // The combined error flag is raised as well, because HasEntityViewModelErrors
                // includes this flag.
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        /// <summary>
        /// A channel qualifies for pause-all when its SOAP link is active, it is on, and its
        /// recorder is not stopped. The start-all predicate differs only in requiring the channel
        /// to be off, so no channel matches both. The loops and the Can* properties share these
        /// predicates, so the enabled state matches the channels that will be acted on.
        /// </summary>
        private readonly Func<IChannelServerViewModel, bool> _funcCanPauseAllChannels =
            x => x.IsChannelSoapActive && x.IsChannelOn && x.RecorderState != nsCoreState.CoreStateStopped;

        private readonly Func<IChannelServerViewModel, bool> _funcCanStartAllChannels =
            x => x.IsChannelSoapActive && !x.IsChannelOn && x.RecorderState != nsCoreState.CoreStateStopped;


        /// <summary>
        /// Dispose(bool) sets _disposed, so a second call does nothing.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// After a Yes to the prompt, deletes the counters of each channel, then the server's
        /// storage connections, then the server. The finally block restores the cursor even if a
        /// repository call throws.
        /// </summary>
        public override void CanDelete()
        {
            MessageBoxResult msgResult = MessageBoxHelper.PromptDeleteEntity("Server", Entity.Name);
            if (msgResult != MessageBoxResult.Yes)
            {
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                foreach (Channel channel in Entity.Channels)
                {
                    _channelCounterRepository.DeleteAllChannelCountersFor(channel);
                }
                _serverStorageConnectionRepository.DeleteServerConnections(Entity);
                EntityRepository.DeleteEntity(Entity);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Ignores events for other servers. New children are appended without re-sorting, so an
        /// added channel follows the existing ones whatever its number. Counters are initialised
        /// before the child is built.
        /// </summary>
        public Task HandleAsync(AddedChannelsToExistingServerEvent message, CancellationToken cancellationToken)
        {
            if (message.Server.Id != Entity.Id)
            {
                return Task.CompletedTask;
            }

            foreach (Channel newChannel in message.ChannelsCollection)
            {
                _channelCounterRepository.InitializeAllChannelCounters(newChannel);
                var channel = new ChannelServerViewModel(EventAggregator, _channelRepository, _metadataProfileRepository,
                    _clipnamingRepository, _channelCounterRepository, newChannel);
                channel.PropertyChanged += OnChannelServerViewModelPropertyChanged;
                ChannelServerViewModelCollection.Add(channel);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only channels of this server trigger a recount of HasChannelError and a border update.
        /// </summary>
        public Task HandleAsync(ChannelHasValidationErrorsUpdatedEvent message, CancellationToken cancellationToken)
        {
            if (message.Channel.ServerId != Entity.Id) 
                return Task.CompletedTask;
            ValidateAllChannel();
            UpdateBorderColor();
            return Task.CompletedTask;
        }

        /// <summary>
        /// This event is not filtered by server, so every server view model revalidates the tape
        /// names of all its channels.
        /// </summary>
        public Task HandleAsync(ChannelHasTapeNameChangesUpdatedEvent message, CancellationToken cancellationToken)
        {
            ValidateTapeNames();
            return Task.CompletedTask;
        }

        /// <summary>
        /// For each deleted channel the matching child is found by Id. If one is not found, the
        /// handler returns at once and leaves the later channels in the message untouched.
        /// </summary>
        public Task HandleAsync(DeletedChannelsFromExistingServerEvent message, CancellationToken cancellationToken)
        {
            if (message.Server.Id != Entity.Id)
            {
                return Task.CompletedTask;
            }

            foreach (Channel newChannel in message.ChannelsCollection)
            {
                IChannelServerViewModel currentChannelServerViewModel =
                    ChannelServerViewModelCollection.FirstOrDefault(x => x.Channel.Id == newChannel.Id);
                if (currentChannelServerViewModel == null)
                {
                    return Task.CompletedTask;
                }

                // Detaching before Dispose stops the removed child from raising pause/start
                // refreshes here. The publish is not awaited, so the handler returns before
                // delivery completes.
                currentChannelServerViewModel.PropertyChanged -= OnChannelServerViewModelPropertyChanged;

                currentChannelServerViewModel.Dispose();
                _channelCounterRepository.DeleteAllChannelCountersFor(newChannel);

                ChannelServerViewModelCollection.Remove(currentChannelServerViewModel);

                EventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<Channel>(newChannel));
            }
            return Task.CompletedTask;
        }


        /// <summary>
        /// A changed address is written to the entity and saved through UpdateEntityOnDatabase at
        /// once; an unchanged value skips the save.
        /// </summary>
        public string ServerAddress
        {
            get { return Entity.ServerAddress; }
            set
            {
                if (value == Entity.ServerAddress)
                {
                    return;
                }
                Entity.ServerAddress = value;
                NotifyOfPropertyChange(() => ServerAddress);
                UpdateEntityOnDatabase();
            }
        }


        /// <summary>
        /// For example, with 3 stored channels, choosing 5 calls AddChannelsForServer(Entity, 2)
        /// and choosing 2 calls DeleteChannelsForServer(Entity, 1). Setting the current value makes
        /// no repository call.
        /// </summary>
        public int NumberOfChannels
        {
            get { return _numberOfChannels; }
            set
            {
                if (value == _numberOfChannels)
                {
                    return;
                }
                _numberOfChannels = value;
                NotifyOfPropertyChange(() => NumberOfChannels);
                NotifyOfPropertyChange(() => IsPauseAllStartAllVisible);
                UpdateChannelNumberForServer();
            }
        }

        /// <summary>
        /// Based on the selected count, not on the number of children.
        /// </summary>
        public bool IsPauseAllStartAllVisible
        {
            get { return NumberOfChannels > 1; }
        }

        public BindableCollection<IChannelServerViewModel> ChannelServerViewModelCollection
        {
            get { return _channelServerViewModelCollection; }
            set
            {
                if (Equals(value, _channelServerViewModelCollection))
                {
                    return;
                }
                _channelServerViewModelCollection = value;
                NotifyOfPropertyChange(() => ChannelServerViewModelCollection);
            }
        }

        /// <summary>
        /// Answering No or Cancel does nothing. After Yes, only children that match the pause
        /// predicate are paused, and the others are skipped without notice.
        /// </summary>
        public void PauseAllChannels()
        {
            // get confirmation from user
            var msg = string.Format("Do you want to pause all channels from Server {0}?",
                Name);
            msg += "\n\nWarning: Pausing channels will interrupt any clip recording!";
            MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel(msg,
                MessageBoxImage.Exclamation, "Yes", "No", "Cancel");
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            foreach (
                IChannelServerViewModel channelServerViewModel in
                    ChannelServerViewModelCollection.Where(_funcCanPauseAllChannels))
            {
                channelServerViewModel.ExecutePauseChannel();
            }
        }

        /// <summary>
        /// Delegates to each child of this server; with no children it does nothing.
        /// </summary>
        public void ValidateTapeNames()
        {
            foreach (IChannelServerViewModel channelServerViewModel in ChannelServerViewModelCollection)
            {
                channelServerViewModel.ValidateTapeName();
            }
        }

        /// <summary>
        /// After Yes, resumes only the children that match the start predicate; with no children or
        /// no match, nothing happens.
        /// </summary>
        public void StartAllChannels()
        {
            // get confirmation from user
            MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel(
                string.Format("Do you want to restart all channels from Server {0}?",
                    Name), MessageBoxImage.Exclamation, "Yes", "No", "Cancel");
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            foreach (
                IChannelServerViewModel channelServerViewModel in
                    ChannelServerViewModelCollection.Where(_funcCanStartAllChannels))
            {
                channelServerViewModel.ExecuteResumeChannel();
            }
        }

        /// <summary>
        /// False when there are no children. OnChannelServerViewModelPropertyChanged refreshes it
        /// whenever an input to the predicate changes.
        /// </summary>
        public bool CanPauseAllChannels
        {
            get { return ChannelServerViewModelCollection.Any(_funcCanPauseAllChannels); }
        }

        public bool CanStartAllChannels
        {
            get { return ChannelServerViewModelCollection.Any(_funcCanStartAllChannels); }
        }


        /// <summary>
        /// After base validation, raises the ServerAddress change so bound views read the address
        /// and its error again.
        /// </summary>
        protected override void ValidateEntity()
        {
            base.ValidateEntity();
            NotifyOfPropertyChange(() => ServerAddress);
        }

        /// <summary>
        /// Any one of the channel, name or address flags makes the view model invalid.
        /// </summary>
        protected override bool HasEntityViewModelErrors()
        {
            return HasChannelError || HasNameError || HasServerAddressError;
        }

        /// <summary>
        /// Returns the error text for the named column, or an empty string when it is valid or is
        /// neither Name nor ServerAddress. Every call, whatever the column, also recomputes
        /// HasChannelError and the border colour. For example, an empty address gives "Please fill
        /// Server Address" and sets HasServerAddressError.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            string currentError = string.Empty;
            switch (columnName)
            {
                case "Name":
                    HasNameError = GetNameError(ref currentError);
                    break;
                case "ServerAddress":
                    HasServerAddressError = GetServerError(ref currentError);
                    break;
            }
            ValidateAllChannel();
            UpdateBorderColor();
            return currentError;
        }

        /// <summary>
        /// Only these three properties feed the pause and start predicates, so other child changes
        /// cause no refresh.
        /// </summary>
        private void OnChannelServerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChannelSoapActive" ||
                e.PropertyName == "IsChannelOn" ||
                e.PropertyName == "RecorderState")
            {
                NotifyOfPropertyChange(() => CanPauseAllChannels);
                NotifyOfPropertyChange(() => CanStartAllChannels);
            }
        }

        /// <summary>
        /// The empty check comes first, so the duplicate lookup runs only for a non-empty address.
        /// The cast holds because the constructor passes an IServerRepository to the base.
        /// </summary>
        private bool GetServerError(ref string currentError)
        {
            bool hasError = false;
            if (string.IsNullOrEmpty(ServerAddress))
            {
                currentError = "Please fill Server Address";
                hasError = true;
            }
            else if (((IServerRepository)EntityRepository).ServerAlreadyExists(Entity))
            {
                currentError = "Server Address already exists";
                hasError = true;
            }
            return hasError;
        }

        /// <summary>
        /// With disposing false, only the flag is set. Unsubscribing stops the aggregator from
        /// delivering events to this instance, and each child is detached before it is disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                EventAggregator.Unsubscribe(this);

                foreach (IChannelServerViewModel channelServerViewModel in ChannelServerViewModelCollection)
                {
                    channelServerViewModel.PropertyChanged -= OnChannelServerViewModelPropertyChanged;
                    channelServerViewModel.Dispose();
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// The else branch also runs when the counts are equal, and then asks the repository to
        /// delete zero channels.
        /// </summary>
        private void UpdateChannelNumberForServer()
        {
            if (NumberOfChannels > Entity.Channels.Count)
            {
                int addedChannelsNumber = NumberOfChannels - Entity.Channels.Count;
                ((IServerRepository)EntityRepository).AddChannelsForServer(Entity, addedChannelsNumber);
            }
            else
            {
                // For example, 4 stored channels and a selection of 1 gives 3 channels to delete.
                int removedChannelsNumber = Entity.Channels.Count - NumberOfChannels;
                ((IServerRepository)EntityRepository).DeleteChannelsForServer(Entity, removedChannelsNumber);
            }
        }

        private void CreateChannelServerViewModelCollection()
        {
            // Initial channels are listed by channel number, "9" before "10". Channels added later
            // through the event are appended in the order they arrive.
            foreach (Channel newChannel in Entity.Channels.OrderBy(x => x.ChannelNumber.Length).ThenBy(x => x.ChannelNumber))
            {
                // Children get the same repositories and handler as those added later through
                // HandleAsync. For example, numbers "10", "2" and "9" come out as "2", "9", "10".
                var channel = new ChannelServerViewModel(EventAggregator, _channelRepository, _metadataProfileRepository,
                    _clipnamingRepository, _channelCounterRepository, newChannel);
                channel.PropertyChanged += OnChannelServerViewModelPropertyChanged;
                ChannelServerViewModelCollection.Add(channel);
            }
        }

        /// <summary>
        /// False when there are no children; raises HasValidationErrors through the HasChannelError
        /// setter only when the value changes.
        /// </summary>
        private void ValidateAllChannel()
        {
            HasChannelError = ChannelServerViewModelCollection.Any(x => x.HasValidationErrors);
        }
    }
}
