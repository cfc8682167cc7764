/*
 * Builds a record profile's view model and supplies, beyond the base factory's aggregator and
 * profile repository, the repositories for channel counters, storages, folder namings, Interplay
 * servers and file acceleration servers, all set once and shared by every model it creates.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class RecordProfileViewModelFactory : BaseViewModelFactory<RecordProfile, IRecordProfileViewModel, IRecordProfileRepository>, IRecordProfileViewModelFactory
    {
        /// <summary>
        /// Apart from the channel counter repository, these match the kinds of entity a Target
        /// links to: its storage, its folder namings, its AAF Interplay server and its file
        /// acceleration server.
        /// </summary>
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly IStorageRepository _storageRepository;
        private readonly IFolderNamingRepository _folderNamingRepository;
        private readonly IInterplayServerRepository _interplayServerRepository;
        private readonly IFileAccelerationServerRepository _fileAccelerationServerRepository;

        public RecordProfileViewModelFactory(IEventAggregator eventAggregator, IRecordProfileRepository entityRepository,
            IChannelCounterRepository channelCounterRepository, IStorageRepository storageRepository,
            IFolderNamingRepository folderNamingRepository, IInterplayServerRepository interplayServerRepository,
            IFileAccelerationServerRepository fileAccelerationServerRepository) : base(eventAggregator, entityRepository)
        {
            _channelCounterRepository = channelCounterRepository;
            _storageRepository = storageRepository;
            _folderNamingRepository = folderNamingRepository;
            _interplayServerRepository = interplayServerRepository;
            _fileAccelerationServerRepository = fileAccelerationServerRepository;
        }

        /// <summary>
        /// A new model per call, over the given profile, with its tiers and targets.
        /// </summary>
        public override IRecordProfileViewModel CreateViewModel(RecordProfile entity)
        {
            // All seven dependencies are passed before the entity, in the same order as the fields
            // are declared.
            return new RecordProfileViewModel(EventAggregator, EntityRepository, _channelCounterRepository, _storageRepository,
                _folderNamingRepository, _interplayServerRepository, _fileAccelerationServerRepository, entity);
        }
    }
}
