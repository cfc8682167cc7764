/*
 * Builds a server's view model from the event aggregator, the server repository and five
 * repositories kept here: channels, metadata profiles, clip namings, channel counters and
 * server-storage connections.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class ServerViewModelFactory : BaseViewModelFactory<Server, IServerViewModel, IServerRepository>, IServerViewModelFactory
    {
        private readonly IChannelRepository _channelRepository;
        private readonly IMetadataProfileRepository _metadataProfileRepository;
        private readonly IClipnamingRepository _clipnamingRepository;
        private readonly IChannelCounterRepository _channelCounterRepository;
        /// <summary>
        /// Every field is assigned once in the constructor and shared by all server models this
        /// factory makes.
        /// </summary>
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;

        public ServerViewModelFactory(IEventAggregator eventAggregator, IServerRepository entityRepository,
            IChannelRepository channelRepository, IMetadataProfileRepository metadataProfileRepository,
            IClipnamingRepository clipnamingRepository, IChannelCounterRepository channelCounterRepository,
            IServerStorageConnectionRepository serverStorageConnectionRepository) : base(eventAggregator, entityRepository)
        {
            _channelRepository = channelRepository;
            _metadataProfileRepository = metadataProfileRepository;
            _clipnamingRepository = clipnamingRepository;
            _channelCounterRepository = channelCounterRepository;
            _serverStorageConnectionRepository = serverStorageConnectionRepository;
        }

        /// <summary>
        /// A new model per call, over the given server; it builds one model per channel of the
        /// server.
        /// </summary>
        public override IServerViewModel CreateViewModel(Server entity)
        {
            // Unlike most factories here, the entity comes second and the server repository sits
            // in the middle of the list, after the clip naming repository, rather than right after
            // the aggregator.
            return new ServerViewModel(EventAggregator, entity, _channelRepository, _metadataProfileRepository,
                _clipnamingRepository, EntityRepository, _channelCounterRepository, _serverStorageConnectionRepository);
        }
    }
}
