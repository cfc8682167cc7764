/*
 * Basic persistence contract for one entity type: add, update, delete, list, check for a name
 * clash, delete everything, and import a collection that optionally replaces what was stored
 * before.
 */
using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Services.Repository.Interfaces
{
    public interface IRepository<TEntity>
    {
        void AddEntity(TEntity entity);
        void UpdateEntity( TEntity entity );
        void DeleteEntity( TEntity entity );
        void ImportEntityCollection(IEnumerable<TEntity> entities, bool deletePreviousEntities);
        IEnumerable<TEntity> GetEntities();
        bool EntityNameAlreadyExists(TEntity entity);
        void DeleteAllEntities();
    }
}
