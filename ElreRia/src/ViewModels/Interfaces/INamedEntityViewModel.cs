/*
 * Entity view model for named entities that adds an editable name and a name-error flag.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public interface INamedEntityViewModel<TEntity> : IEntityViewModel<TEntity>
    where TEntity : Model.Interfaces.INamedEntity
    {
        bool HasNameError { get; set; }

        string Name { get; set; }
    }
}
