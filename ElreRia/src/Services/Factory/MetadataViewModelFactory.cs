/*
 * Builds a metadata profile's view model, passing the base factory's aggregator and profile
 * repository along with the channel counter and clip naming repositories kept here.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class MetadataViewModelFactory : BaseViewModelFactory<MetadataProfile, IMetadataProfileViewModel, IMetadataProfileRepository>, IMetadataViewModelFactory
    {
        /// <summary>
        /// Injected once and reused for every model, so all profile models made here work through
        /// the same repository instances.
        /// </summary>
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly IClipnamingRepository _clipnamingRepository;

        public MetadataViewModelFactory(IEventAggregator eventAggregator, IMetadataProfileRepository entityRepository,
            IChannelCounterRepository channelCounterRepository, IClipnamingRepository clipnamingRepository)
            : base(eventAggregator, entityRepository)
        {
            _channelCounterRepository = channelCounterRepository;
            _clipnamingRepository = clipnamingRepository;
        }

        /// <summary>
        /// A new model per call, over the given metadata profile.
        /// </summary>
        public override IMetadataProfileViewModel CreateViewModel(MetadataProfile entity)
        {
            // The entity goes last, after the aggregator, the profile repository and the two extra
            // repositories.
            return new MetadataProfileViewModel(EventAggregator, EntityRepository, _channelCounterRepository, _clipnamingRepository, entity);
        }
    }
}
