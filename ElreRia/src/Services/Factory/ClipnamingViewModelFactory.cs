/*
 * Builds a clip naming's view model from the event aggregator and clip naming repository held by
 * the base factory, plus the channel counter and metadata profile repositories injected here.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class ClipnamingViewModelFactory : BaseViewModelFactory<Clipnaming, IClipnamingViewModel, IClipnamingRepository>, IClipnamingViewModelFactory
    {
        /// <summary>
        /// Both repositories are set once in the constructor and handed to every view model this
        /// factory creates, so all those models share the same instances.
        /// </summary>
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly IMetadataProfileRepository _metadataProfileRepository;

        public ClipnamingViewModelFactory(IEventAggregator eventAggregator, IClipnamingRepository entityRepository,
            IChannelCounterRepository channelCounterRepository, IMetadataProfileRepository metadataProfileRepository)
            : base(eventAggregator, entityRepository)
        {
            _channelCounterRepository = channelCounterRepository;
            _metadataProfileRepository = metadataProfileRepository;
        }

        /// <summary>
        /// A new model per call, over the given clip naming.
        /// </summary>
        public override IClipnamingViewModel CreateViewModel(Clipnaming entity)
        {
            // The aggregator and this entity's repository come first and the entity last, matching
            // the view model's constructor.
            return new ClipnamingViewModel(EventAggregator, EntityRepository, _channelCounterRepository, _metadataProfileRepository, entity);
        }
    }
}
