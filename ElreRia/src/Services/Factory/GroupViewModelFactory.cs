/*
 * Builds a channel group's view model from the base factory's aggregator and group repository plus
 * a channel repository, one instance of which is shared by every group model this factory creates.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class GroupViewModelFactory : BaseViewModelFactory<Group, IGroupViewModel, IGroupRepository>, IGroupViewModelFactory
    {
        private readonly IChannelRepository _channelRepository;

        public GroupViewModelFactory(IEventAggregator eventAggregator, IGroupRepository entityRepository, IChannelRepository channelRepository)
            : base(eventAggregator, entityRepository)
        {
            _channelRepository = channelRepository;
        }

        /// <summary>
        /// A new model per call, over the given group.
        /// </summary>
        public override IGroupViewModel CreateViewModel(Group entity)
        {
            // The entity is passed second, before both repositories, so the order differs from the
            // naming factories.
            return new GroupViewModel(EventAggregator, entity, EntityRepository, _channelRepository);
        }
    }
}
