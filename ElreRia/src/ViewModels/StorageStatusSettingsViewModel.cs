/*
 * Keeps a bindable list of storage status view models in step with the storage repository and
 * picks a column count from the main window width. The constructor fills the list from the stored
 * entities. Storage added and deleted events then add or remove entries, each entry sharing the
 * same repositories, consistency manager and event aggregator. Window resize events and the first
 * view load both recompute the column count through one helper.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class StorageStatusSettingsViewModel : BaseSettingsViewModel, IStorageStatusSettingsViewModel,
                                                  IHandle<EntityAddedEvent<Storage>>, IHandle<EntityDeletedEvent<Storage>>,
                                                  IHandle<MainWindowSizeChangedEvent>
    {
        /// <summary>
        /// Backing field for StorageColumns; it stays 0 until the view loads or a resize event
        /// arrives.
        /// </summary>
        private int _storageColumns;
        
        private readonly IEventAggregator _eventAggregator;
        private readonly IServerRepository _serverRepository;
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;
        private readonly IStorageConsistencyManager _storageConsistencyManager;
        private readonly IStorageRepository _storageRepository;
        public BindableCollection<IStorageStatusViewModel> StorageStatusCollection { get; private set; }

        public int StorageColumns
        {
            get { return _storageColumns; }
            set
            {
                // Returning early on an unchanged value means repeated resize events that keep the
                // same width band raise no property change notifications.
                if (value == _storageColumns) return;
                _storageColumns = value;
                NotifyOfPropertyChange(() => StorageColumns);
            }
        }

        public StorageStatusSettingsViewModel(IStorageRepository storageRepository, IServerRepository serverRepository, IStorageConsistencyManager storageConsistencyManager,
                                              IServerStorageConnectionRepository serverStorageConnectionRepository, IEventAggregator eventAggregator)
        {
            _storageRepository = storageRepository;
            _serverRepository = serverRepository;
            _storageConsistencyManager = storageConsistencyManager;
            _serverStorageConnectionRepository = serverStorageConnectionRepository;
            _eventAggregator = eventAggregator;

            _eventAggregator.Subscribe(this);

            StorageStatusCollection = new BindableCollection<IStorageStatusViewModel>();

            // Each existing storage gets one entry, in the order GetEntities returns them.
            foreach (var storage in _storageRepository.GetEntities())
                StorageStatusCollection.Add(new StorageStatusViewModel(storage, _storageConsistencyManager, _storageRepository, _serverRepository,
                                                                       _serverStorageConnectionRepository, _eventAggregator));
        }

        public Task HandleAsync(EntityAddedEvent<Storage> message, CancellationToken cancellationToken)
        {
            // New entries are appended, so a storage added later always appears after the ones
            // loaded at construction.
            StorageStatusCollection.Add(new StorageStatusViewModel(message.Entity, _storageConsistencyManager, _storageRepository, _serverRepository,
                                                                   _serverStorageConnectionRepository, _eventAggregator));
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Storage> message, CancellationToken cancellationToken)
        {
            // Entries are matched by storage Id, not by reference. First throws
            // InvalidOperationException if no entry has that Id.
            var storageViewModel = StorageStatusCollection.First(x => x.Storage.Id == message.Entity.Id);
            // The entry is disposed before it leaves the bound collection.
            storageViewModel.Dispose();
            StorageStatusCollection.Remove(storageViewModel);
            return Task.CompletedTask;
        }

        public Task HandleAsync(MainWindowSizeChangedEvent message, CancellationToken cancellationToken)
        {
            // The column count is recomputed on every resize, but the setter only notifies when
            // the value changes.
            UpdateStorageColumns();
            return Task.CompletedTask;
        }

        public string Name
        {
            get { return Properties.Resources.StorageStatus_Name; }
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Running here sets the column count as soon as the view loads, without waiting for a
            // first resize event.
            UpdateStorageColumns();
        }

        private void UpdateStorageColumns()
        {
            // A width of 1600 gives 3 columns. A width of exactly 1440, or no main window at all,
            // falls through to 2.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow.ActualWidth > 1440)
            {
                StorageColumns = 3;
                return;
            }

            StorageColumns = 2;
        }
    }
}
