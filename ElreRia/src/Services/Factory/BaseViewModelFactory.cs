using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    /// <summary>
    /// Holds what every entity view model is built with: the event aggregator and the entity's
    /// repository. Each factory adds what its view model needs besides.
    /// </summary>
    public abstract class BaseViewModelFactory<TEntity, TEntityViewModel, TRepository> : IViewModelFactory<TEntity, TEntityViewModel, TRepository>
        where TEntity : class, IEntity
        where TEntityViewModel : IEntityViewModel<TEntity>
        where TRepository : IRepository<TEntity>
    {
        protected BaseViewModelFactory(IEventAggregator eventAggregator, TRepository entityRepository)
        {
            EventAggregator = eventAggregator;
            EntityRepository = entityRepository;
        }

        public IEventAggregator EventAggregator { get; }

        public TRepository EntityRepository { get; }

        public abstract TEntityViewModel CreateViewModel(TEntity entity);
    }
}
