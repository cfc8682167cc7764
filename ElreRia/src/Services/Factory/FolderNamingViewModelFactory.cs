/*
 * Builds a folder naming's view model; besides the base factory's aggregator and folder naming
 * repository it holds the channel counter, record profile and metadata profile repositories and
 * passes all of them to each model.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class FolderNamingViewModelFactory : BaseViewModelFactory<FolderNaming, IFolderNamingViewModel, IFolderNamingRepository>, IFolderNamingViewModelFactory
    {
        /// <summary>
        /// Set once in the constructor and shared by every view model this factory creates.
        /// </summary>
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly IRecordProfileRepository _recordProfileRepository;
        private readonly IMetadataProfileRepository _metadataProfileRepository;

        public FolderNamingViewModelFactory(IEventAggregator eventAggregator, IFolderNamingRepository entityRepository,
            IChannelCounterRepository channelCounterRepository, IRecordProfileRepository recordProfileRepository,
            IMetadataProfileRepository metadataProfileRepository) : base(eventAggregator, entityRepository)
        {
            _channelCounterRepository = channelCounterRepository;
            _recordProfileRepository = recordProfileRepository;
            _metadataProfileRepository = metadataProfileRepository;
        }

        /// <summary>
        /// A new model per call, over the given folder naming.
        /// </summary>
        public override IFolderNamingViewModel CreateViewModel(FolderNaming entity)
        {
            // Arguments follow the view model's constructor order: aggregator, folder naming
            // repository, the three extra repositories, then the entity.
            return new FolderNamingViewModel(EventAggregator, EntityRepository, _channelCounterRepository, _recordProfileRepository,
                _metadataProfileRepository, entity);
        }
    }
}
