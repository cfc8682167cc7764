/*
 * Builds a storage's view model with the aggregator and storage repository from the base factory,
 * plus a storage consistency manager, the server repository and the server-storage connection
 * repository, all shared by every model it creates.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class StorageViewModelFactory : BaseViewModelFactory<Storage, IStorageViewModel, IStorageRepository>, IStorageViewModelFactory
    {
        /// <summary>
        /// This is the only factory here that passes a service other than the aggregator and
        /// repositories, the consistency manager.
        /// </summary>
        private readonly IStorageConsistencyManager _storageConsistencyManager;
        private readonly IServerRepository _serverRepository;
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;

        public StorageViewModelFactory(IEventAggregator eventAggregator, IStorageRepository entityRepository,
            IStorageConsistencyManager storageConsistencyManager, IServerRepository serverRepository,
            IServerStorageConnectionRepository serverStorageConnectionRepository) : base(eventAggregator, entityRepository)
        {
            _storageConsistencyManager = storageConsistencyManager;
            _serverRepository = serverRepository;
            _serverStorageConnectionRepository = serverStorageConnectionRepository;
        }

        /// <summary>
        /// A new model per call, over the given storage.
        /// </summary>
        public override IStorageViewModel CreateViewModel(Storage entity)
        {
            // The consistency manager comes right after the storage repository, then the server
            // and connection repositories, and the entity last.
            return new StorageViewModel(EventAggregator, EntityRepository, _storageConsistencyManager, _serverRepository,
                _serverStorageConnectionRepository, entity);
        }
    }
}
