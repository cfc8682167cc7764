/*
 * Wraps an InterplayServer entity in a new view model, handing it the event aggregator and
 * repository that were given to the base constructor and read back through its EventAggregator and
 * EntityRepository members.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class InterplayServerViewModelFactory : BaseViewModelFactory<InterplayServer, IInterplayServerViewModel, IInterplayServerRepository>, IInterplayServerViewModelFactory
    {
        public InterplayServerViewModelFactory(IEventAggregator eventAggregator, IInterplayServerRepository entityRepository) : base(eventAggregator, entityRepository)
        {
        }

        public override IInterplayServerViewModel CreateViewModel(InterplayServer entity)
        {
            // Each call constructs a new view model, so calling twice with one entity yields two
            // separate view models.
            return new InterplayServerViewModel(EventAggregator, entity, EntityRepository);
        }
    }
}
