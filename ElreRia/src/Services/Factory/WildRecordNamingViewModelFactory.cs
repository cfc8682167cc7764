/*
 * Builds the wild record naming's view model from the aggregator, the wild record naming
 * repository and a metadata profile repository kept here for every model it creates.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class WildRecordNamingViewModelFactory : BaseViewModelFactory<WildRecordNaming, IWildRecordNamingViewModel, IWildRecordNamingRepository>, IWildRecordNamingViewModelFactory
    {
        private readonly IMetadataProfileRepository _metadataProfileRepository;

        public WildRecordNamingViewModelFactory(IEventAggregator eventAggregator, IWildRecordNamingRepository entityRepository,
            IMetadataProfileRepository metadataProfileRepository) : base(eventAggregator, entityRepository)
        {
            _metadataProfileRepository = metadataProfileRepository;
        }

        /// <summary>
        /// A new model per call, over the given wild record naming.
        /// </summary>
        public override IWildRecordNamingViewModel CreateViewModel(WildRecordNaming entity)
        {
            // The order is aggregator, own repository, metadata profile repository, then the
            // entity, the same pattern as the clip naming factory.
            return new WildRecordNamingViewModel(EventAggregator, EntityRepository, _metadataProfileRepository, entity);
        }
    }
}
