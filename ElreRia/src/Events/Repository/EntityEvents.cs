/*
 * Generic event messages for repository entities. One event carries an entity with the name of a
 * changed property. The added, updated and deleted events share EntityBaseEvent's read-only Entity
 * property. Any IEntity type may be used, but EntityAddedEvent also requires a reference type.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.Events.Repository
{
    public class EntityPropertyChanged<TEntity> where TEntity : IEntity
    {
        public TEntity Entity { get; private set; }
        /// <summary>
        /// Stored exactly as given; the constructor does not check it against the entity's
        /// properties.
        /// </summary>
        public string PropertyName { get; private set; }

        public EntityPropertyChanged(TEntity entity, string propertyName)
        {
            Entity = entity;
            PropertyName = propertyName;
        }
    }

    public class EntityDeletedEvent<TEntity> : EntityBaseEvent<TEntity> where TEntity : IEntity
    {
        public EntityDeletedEvent(TEntity entity) : base(entity) { }
    }

    public class EntityUpdatedEvent<TEntity> : EntityBaseEvent<TEntity> where TEntity : IEntity
    {
        public EntityUpdatedEvent(TEntity entity) : base(entity) { }
    }

    public class EntityAddedEvent<TEntity> : EntityBaseEvent<TEntity> where TEntity : class, IEntity
    {
        public EntityAddedEvent(TEntity entity) : base(entity) { }
    }

    public abstract class EntityBaseEvent<TEntity> where TEntity : IEntity
    {
        public TEntity Entity { get; private set; }

        protected EntityBaseEvent(TEntity entity)
        {
            Entity = entity;
        }
    }

}
