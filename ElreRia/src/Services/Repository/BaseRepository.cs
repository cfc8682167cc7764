/*
 * A generic repository over the single shared context. Each write sets the entity state, saves at
 * once and then publishes an added, updated or deleted event through Caliburn.Micro on the UI
 * thread. SaveChanges logs and rolls back instead of throwing, so these events are published
 * whether or not the save succeeded. Reads return live queries over the shared context, except
 * GetEntitiesNotPersisted, which reads saved rows only.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository
{
    public abstract class BaseRepository<TEntity> : IRepository<TEntity>
        where TEntity : class, IEntity
    {
        public BaseContextManager ContextManager { get; private set; }
        public IEventAggregator EventAggregator { get; private set; }

        protected BaseRepository(IContextManager context, IEventAggregator eventAggregator)
        {
            // The cast throws InvalidCastException for any IContextManager that is not a
            // BaseContextManager.
            ContextManager = (BaseContextManager) context;
            EventAggregator = eventAggregator;

        }

        /// <summary>
        /// Only record profiles are numbered: the result is the highest stored Index plus one, or 1
        /// when the table is empty. For example, stored indexes 1, 4 and 2 give 5. Any other
        /// reorderable entity is logged and causes NotImplementedException.
        /// </summary>
        private int GetNewIndex(IReorderableEntity entity)
        {
            if (entity is IRecordProfile)
            {
                if (ContextManager.RecordProfiles.Count() == 0)
                    return 1;
                return ContextManager.RecordProfiles.OrderByDescending(o => o.Index).First().Index + 1;
            }

            Logger.Error("Trying to get index for a non-reorderable entity: " + entity.GetType().FullName);
            throw new NotImplementedException();
        }

        public virtual void AddEntity(TEntity entity)
        {
            // The index is set before the entity is attached, so it is saved in the same insert.
            if (entity is IReorderableEntity)
                ((IReorderableEntity)entity).Index = GetNewIndex((IReorderableEntity)entity);

            ContextManager.Entry(entity).State = EntityState.Added;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<TEntity>(entity));

        }

        public virtual void UpdateEntity(TEntity entity)
        {
            ContextManager.Entry(entity).State = EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<TEntity>(entity));

        }

        public virtual void DeleteEntity(TEntity entity)
        {
            ContextManager.Set<TEntity>().Remove(entity);
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<TEntity>(entity));

        }

        public virtual void ImportEntityCollection(IEnumerable<TEntity> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                ContextManager.Set<TEntity>().RemoveRange(ContextManager.Set<TEntity>());
            }
            ContextManager.Set<TEntity>().AddRange(entities);
            ContextManager.SaveChanges();
        }

        public virtual IEnumerable<TEntity> GetEntities()
        {
            // Returns the DbSet itself, so callers get a deferred query, and subclasses may
            // reorder it.
            return ContextManager.Set<TEntity>();
        }

        /// <summary>
        /// Reads through a fresh context, so only what is saved in the database is returned and
        /// changes still pending in the shared context are not included. ToList runs the query
        /// before that context is disposed.
        /// </summary>
        public IEnumerable<TEntity> GetEntitiesNotPersisted()
        {
            using (var context = new ContextManager())
            {
                return context.Set<TEntity>().ToList();
            }
        }

        public virtual bool EntityNameAlreadyExists(TEntity entity)
        {
            // Both sides are cast to INamedEntity, which throws for entity types that do not
            // implement it. Entries with the same Id are excluded, so saving an entity under its
            // own current name does not count as a clash.
            return GetEntities().Any(x => ((INamedEntity)x).Name == ((INamedEntity)entity).Name && x.Id != entity.Id);
        }

        public virtual void DeleteAllEntities()
        {
            ContextManager.Set<TEntity>().RemoveRange(ContextManager.Set<TEntity>());
            ContextManager.SaveChanges();
        }

    }
}
