/*
 * Lets a repository list the entities it holds that are not yet persisted.
 */
using System.Collections.Generic;

namespace ElreRia.Services.Repository.Interfaces
{
    public interface IHaveEntitiesNotPersisted<TEntity>
    {
        IEnumerable< TEntity > GetEntitiesNotPersisted();
    }
}
