/*
 * Builds a view model for one entity and exposes the repository it works with. The constraints tie
 * the view model type and the repository type to the same entity type, which must be a class
 * implementing IEntity.
 */
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    public interface IViewModelFactory<TEntity, TEntityViewModel, TRepository> 
        where TEntity : class, IEntity 
        where TEntityViewModel : IEntityViewModel< TEntity > 
        where TRepository : IRepository< TEntity >
    {
        TRepository EntityRepository { get; }
        TEntityViewModel CreateViewModel( TEntity entity );
    }
}
