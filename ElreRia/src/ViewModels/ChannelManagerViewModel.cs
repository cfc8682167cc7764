using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// The channel list of the main screen: a ChannelViewModel for each channel in the database,
    /// kept in step with the channel events; the selection, the commands that act on every
    /// selected channel, the order of the channels and the switch between the normal and the
    /// minimized view. Hidden channels stay in the list but are never selected.
    /// </summary>
    public class ChannelManagerViewModel : Screen, IChannelManagerViewModel,
        IHandle<EntityAddedEvent<Channel>>, IHandle<EntityDeletedEvent<Channel>>,
        IHandle<EntityAddedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>,
        IHandle<AddedChannelsToExistingServerEvent>, IHandle<DeletedChannelsFromExistingServerEvent>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IChannelRepository _channelRepository;
        private readonly IServerRepository _serverRepository;
        private readonly IRecordProfileRepository _recordProfileRepository;
        private readonly IWildRecordNamingRepository _wildRecordNamingRepository;
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly ICheckInAafManager _checkInAafManager;
        private readonly IWindowManager _windowManager;
        private BindableCollection<IChannelViewModel> _channelCollection;
        private uint _filesBeingWritten;
        private bool _isChannelSorterOpen;
        private bool _isMinimizedViewActive;

        public ChannelManagerViewModel(IEventAggregator eventAggregator, IChannelRepository channelRepository,
            IServerRepository serverRepository, IRecordProfileRepository recordProfileRepository,
            IWildRecordNamingRepository wildRecordNamingRepository, IChannelCounterRepository channelCounterRepository,
            ICheckInAafManager checkInAafManager, IWindowManager windowManager, IMetadataProfileRepository metadataProfileRepository)
        {
            _eventAggregator = eventAggregator;
            _channelRepository = channelRepository;
            _serverRepository = serverRepository;
            _recordProfileRepository = recordProfileRepository;
            _wildRecordNamingRepository = wildRecordNamingRepository;
            _channelCounterRepository = channelCounterRepository;
            _checkInAafManager = checkInAafManager;
            _windowManager = windowManager;
            ChannelCollection = new BindableCollection<IChannelViewModel>();
            ChannelManagerMetadataProfileViewModel = new ChannelManagerMetadataProfileViewModel(_eventAggregator, metadataProfileRepository, _channelCounterRepository, true);
            SynchronizeChannelCollection();
            _eventAggregator.SubscribeOnPublishedThread(this);
        }

        public BindableCollection<IChannelViewModel> ChannelCollection
        {
            get { return _channelCollection; }
            set
            {
                if (Equals(value, _channelCollection)) return;
                _channelCollection = value;
                NotifyOfPropertyChange(() => ChannelCollection);
            }
        }

        /// <summary>
        /// True when there is a visible channel and every visible channel is selected; setting it
        /// selects or deselects every visible channel.
        /// </summary>
        public bool AreAllChannelsSelected
        {
            get { return VisibleChannels.Any() && VisibleChannels.All(x => x.IsSelected); }
            set
            {
                foreach (var channelViewModel in VisibleChannels)
                {
                    channelViewModel.IsSelected = value;
                }

                NotifyOfPropertyChange(() => AreAllChannelsSelected);
            }
        }

        /// <summary>
        /// The files that the channels' current recordings are writing, all channels together.
        /// </summary>
        public uint FilesBeingWritten
        {
            get { return _filesBeingWritten; }
            set
            {
                if (value == _filesBeingWritten) return;
                _filesBeingWritten = value;
                NotifyOfPropertyChange(() => FilesBeingWritten);
            }
        }

        public bool IsChannelSorterOpen
        {
            get { return _isChannelSorterOpen; }
            set
            {
                if (value == _isChannelSorterOpen) return;
                _isChannelSorterOpen = value;
                NotifyOfPropertyChange(() => IsChannelSorterOpen);
            }
        }

        /// <summary>
        /// Every channel follows the view that the manager shows.
        /// </summary>
        public bool IsMinimizedViewActive
        {
            get { return _isMinimizedViewActive; }
            set
            {
                if (value == _isMinimizedViewActive) return;
                _isMinimizedViewActive = value;
                foreach (var channelViewModel in ChannelCollection)
                {
                    channelViewModel.IsMinimizedViewActive = value;
                }

                NotifyOfPropertyChange(() => IsMinimizedViewActive);
            }
        }

        public bool CanExpandSelectedChannels
        {
            get { return SelectedChannels.Any(x => !x.ShowDetails && !x.IsSoapCommunicationWithError); }
        }

        public bool CanCollapseSelectedChannels
        {
            get { return SelectedChannels.Any(x => x.ShowDetails); }
        }

        public bool CanStartMultipleRecording
        {
            get { return SelectedChannels.Any(x => x.CanStartRecording); }
        }

        public bool CanStartMultipleSeamlessRecording
        {
            get { return SelectedChannels.Any(x => x.CanStartSeamlessRecording); }
        }

        public bool CanStartMultipleWildRecordings
        {
            get { return SelectedChannels.Any(x => x.CanStartWildRecording); }
        }

        public bool CanStopMultipleRecording
        {
            get { return SelectedChannels.Any(x => x.CanStopRecording); }
        }

        /// <summary>
        /// The metadata values shown under the channels, which the operator can set there.
        /// </summary>
        public IChannelManagerMetadataProfileViewModel ChannelManagerMetadataProfileViewModel { get; private set; }

        /// <summary>
        /// The size of the metadata panel under the channels, as the view lays it out (0 before
        /// the view is shown).
        /// </summary>
        public double MainUiMetadataProfileWidth
        {
            get { return (GetView() as ChannelManagerView)?.MainUiMetadataProfileGrid.ActualWidth ?? 0; }
        }

        public double MainUiMetadataProfileHeight
        {
            get { return (GetView() as ChannelManagerView)?.MainUiMetadataProfileGrid.ActualHeight ?? 0; }
        }

        private IEnumerable<IChannelViewModel> VisibleChannels
        {
            get { return ChannelCollection.Where(x => x.Channel.IsVisible); }
        }

        private IEnumerable<IChannelViewModel> SelectedChannels
        {
            get { return VisibleChannels.Where(x => x.IsSelected).ToList(); }
        }

        public Task HandleAsync(EntityAddedEvent<Channel> message, CancellationToken cancellationToken)
        {
            SynchronizeChannelCollection();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Channel> message, CancellationToken cancellationToken)
        {
            SynchronizeChannelCollection();
            return Task.CompletedTask;
        }

        /// <summary>
        /// A new server comes with its channels, and a server's channel count changes its channels:
        /// both are announced as server events, not as channel events.
        /// </summary>
        public Task HandleAsync(EntityAddedEvent<Server> message, CancellationToken cancellationToken)
        {
            SynchronizeChannelCollection();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Server> message, CancellationToken cancellationToken)
        {
            SynchronizeChannelCollection();
            return Task.CompletedTask;
        }

        public Task HandleAsync(AddedChannelsToExistingServerEvent message, CancellationToken cancellationToken)
        {
            SynchronizeChannelCollection();
            return Task.CompletedTask;
        }

        public Task HandleAsync(DeletedChannelsFromExistingServerEvent message, CancellationToken cancellationToken)
        {
            SynchronizeChannelCollection();
            return Task.CompletedTask;
        }

        public void ShowHelpFile()
        {
            Process.Start("mres.chm");
        }

        public void SelectAllChannels()
        {
            AreAllChannelsSelected = true;
        }

        /// <summary>
        /// Selects exactly the visible channels among the given ones.
        /// </summary>
        public void SelectChannels(ICollection<Channel> channels)
        {
            foreach (var channelViewModel in ChannelCollection)
            {
                channelViewModel.IsSelected = channelViewModel.Channel.IsVisible && channels.Any(x => x.Id == channelViewModel.Channel.Id);
            }
        }

        public void ExpandSelectedChannels()
        {
            foreach (var channelViewModel in SelectedChannels.Where(x => !x.ShowDetails && !x.IsSoapCommunicationWithError))
            {
                channelViewModel.ShowDetails = true;
            }
        }

        public void CollapseSelectedChannels()
        {
            foreach (var channelViewModel in SelectedChannels.Where(x => x.ShowDetails))
            {
                channelViewModel.ShowDetails = false;
            }
        }

        public void StartMultipleRecording()
        {
            foreach (var channelViewModel in SelectedChannels.Where(x => x.CanStartRecording))
            {
                channelViewModel.StartRecording();
            }
        }

        public void StartMultipleSeamlessRecording()
        {
            foreach (var channelViewModel in SelectedChannels.Where(x => x.CanStartSeamlessRecording))
            {
                channelViewModel.StartSeamlessRecording();
            }
        }

        public void StartMultipleWildRecordings()
        {
            foreach (var channelViewModel in SelectedChannels.Where(x => x.CanStartWildRecording))
            {
                channelViewModel.StartWildRecording();
            }
        }

        public void StopMultipleRecording()
        {
            foreach (var channelViewModel in SelectedChannels.Where(x => x.CanStopRecording))
            {
                channelViewModel.StopRecording();
            }
        }

        public void OrderChannelsByServer()
        {
            _serverRepository.OrderChannelsByServer();
            OrderChannelCollectionByIndex();
        }

        public void OrderChannelsByColor()
        {
            _serverRepository.OrderChannelsByColor();
            OrderChannelCollectionByIndex();
        }

        public void OrderChannelsByName()
        {
            _serverRepository.OrderChannelsByName();
            OrderChannelCollectionByIndex();
        }

        public void SwitchBetweenChannelViews()
        {
            IsMinimizedViewActive = !IsMinimizedViewActive;
        }

        /// <summary>
        /// Selects only the first visible channel; false when no channel is visible.
        /// </summary>
        public bool GoToFirstChannel()
        {
            var visibleIndexes = GetVisibleIndexes();
            if (!visibleIndexes.Any()) return false;
            SelectChannelAt(visibleIndexes.First(), false);
            return true;
        }

        /// <summary>
        /// Selects only the last visible channel; false when no channel is visible.
        /// </summary>
        public bool GoToLastChannel()
        {
            var visibleIndexes = GetVisibleIndexes();
            if (!visibleIndexes.Any()) return false;
            SelectChannelAt(visibleIndexes.Last(), false);
            return true;
        }

        /// <summary>
        /// Moves the selection to the visible channel above the topmost selected one (to the last
        /// channel when none is selected); extend keeps the channels already selected. Returns the
        /// index in ChannelCollection of the channel selected, or -1 when there is none above.
        /// </summary>
        public int UpSelectChannel(bool extend)
        {
            var visibleIndexes = GetVisibleIndexes();
            var selectedIndexes = visibleIndexes.Where(i => ChannelCollection[i].IsSelected).ToList();
            var candidates = selectedIndexes.Any() ? visibleIndexes.Where(i => i < selectedIndexes.First()).ToList() : visibleIndexes;
            if (!candidates.Any()) return -1;
            SelectChannelAt(candidates.Last(), extend);
            return candidates.Last();
        }

        /// <summary>
        /// Moves the selection to the visible channel below the bottommost selected one (to the
        /// first channel when none is selected); extend keeps the channels already selected.
        /// Returns the index in ChannelCollection of the channel selected, or -1 when there is none
        /// below.
        /// </summary>
        public int DownSelectChannel(bool extend)
        {
            var visibleIndexes = GetVisibleIndexes();
            var selectedIndexes = visibleIndexes.Where(i => ChannelCollection[i].IsSelected).ToList();
            var candidates = selectedIndexes.Any() ? visibleIndexes.Where(i => i > selectedIndexes.Last()).ToList() : visibleIndexes;
            if (!candidates.Any()) return -1;
            SelectChannelAt(candidates.First(), extend);
            return candidates.First();
        }

        private List<int> GetVisibleIndexes()
        {
            return Enumerable.Range(0, ChannelCollection.Count).Where(i => ChannelCollection[i].Channel.IsVisible).ToList();
        }

        private void SelectChannelAt(int index, bool extend)
        {
            for (int i = 0; i < ChannelCollection.Count; i++)
            {
                if (i == index)
                {
                    ChannelCollection[i].IsSelected = true;
                }
                else if (!extend)
                {
                    ChannelCollection[i].IsSelected = false;
                }
            }
        }

        /// <summary>
        /// The repository has renumbered the channels' Index; the list follows it in place.
        /// </summary>
        private void OrderChannelCollectionByIndex()
        {
            var orderedChannels = ChannelCollection.OrderBy(x => x.Channel.Index).ToList();
            for (int i = 0; i < orderedChannels.Count; i++)
            {
                ChannelCollection.Move(ChannelCollection.IndexOf(orderedChannels[i]), i);
            }

            IsChannelSorterOpen = false;
        }

        /// <summary>
        /// Drops and disposes the view models of channels that are no longer in the repository and
        /// adds one for each channel that has none, in the repository's order.
        /// </summary>
        private void SynchronizeChannelCollection()
        {
            var channels = _channelRepository.GetEntities().ToList();

            foreach (var channelViewModel in ChannelCollection.Where(x => channels.All(c => c.Id != x.Channel.Id)).ToList())
            {
                channelViewModel.PropertyChanged -= OnChannelViewModelPropertyChanged;
                ChannelCollection.Remove(channelViewModel);
                channelViewModel.Dispose();
            }

            foreach (var channel in channels.Where(c => ChannelCollection.All(x => x.Channel.Id != c.Id)))
            {
                var channelViewModel = CreateChannelViewModel(channel);
                channelViewModel.IsMinimizedViewActive = IsMinimizedViewActive;
                channelViewModel.PropertyChanged += OnChannelViewModelPropertyChanged;
                ChannelCollection.Add(channelViewModel);
            }

            UpdateFilesBeingWritten();
            NotifyOfSelectionChange();
        }

        private IChannelViewModel CreateChannelViewModel(Channel channel)
        {
            return new ChannelViewModel(_eventAggregator, _channelRepository, _serverRepository, channel,
                _recordProfileRepository, _wildRecordNamingRepository, _channelCounterRepository,
                _checkInAafManager, _windowManager);
        }

        private void OnChannelViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "FilesCount":
                    UpdateFilesBeingWritten();
                    break;
                case "IsSelected":
                case "IsVisible":
                case "ShowDetails":
                case "IsSoapCommunicationWithError":
                case "CanStartRecording":
                case "CanStartSeamlessRecording":
                case "CanStartWildRecording":
                case "CanStopRecording":
                    NotifyOfSelectionChange();
                    break;
            }
        }

        private void UpdateFilesBeingWritten()
        {
            FilesBeingWritten = (uint)ChannelCollection.OfType<ChannelViewModel>().Sum(x => (long)x.FilesCount);
        }

        private void NotifyOfSelectionChange()
        {
            NotifyOfPropertyChange(() => AreAllChannelsSelected);
            NotifyOfPropertyChange(() => CanExpandSelectedChannels);
            NotifyOfPropertyChange(() => CanCollapseSelectedChannels);
            NotifyOfPropertyChange(() => CanStartMultipleRecording);
            NotifyOfPropertyChange(() => CanStartMultipleSeamlessRecording);
            NotifyOfPropertyChange(() => CanStartMultipleWildRecordings);
            NotifyOfPropertyChange(() => CanStopMultipleRecording);
        }
    }
}
