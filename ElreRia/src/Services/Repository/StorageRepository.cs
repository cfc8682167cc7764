/*
 * Stores Storage entities and returns them ordered by Index. Adding one storage also creates its
 * connection rows through the injected connection repository, then announces the addition on the
 * event aggregator.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class StorageRepository : BaseRepository<Storage>, IStorageRepository
    {
        public IServerStorageConnectionRepository ServerStorageConnectionRepository { get; }

        public StorageRepository(IContextManager context, IEventAggregator eventAggregator, IServerStorageConnectionRepository serverStorageConnectionRepository) : base(context, eventAggregator)
        {
            ServerStorageConnectionRepository = serverStorageConnectionRepository;
        }

        public IEnumerable<Storage> GetEntitiesNotPersisted()
        {
            // Uses a separate, short-lived context. ToList runs the query before that context is
            // disposed.
            using(var context = new ContextManager())
            {
                return context.Storages.ToList();
            }
        }

        /// <summary>
        /// The storage is saved before its connection rows are built. The event is published only
        /// after both saves.
        /// </summary>
        public override void AddEntity(Storage entity)
        {
            ContextManager.Entry(entity).State = EntityState.Added;

            ContextManager.SaveChanges();

            ServerStorageConnectionRepository.InitializeStorageConnections(entity);

            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Storage>(entity));
        }

        public override void ImportEntityCollection(IEnumerable<Storage> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                // RemoveRange only marks the rows as deleted. They are committed by the first
                // SaveChanges in the loop, so if entities is empty they stay pending.
                ContextManager.Set<Storage>().RemoveRange(ContextManager.Set<Storage>());
            }

            // Saves after each item in ascending Index order. Unlike AddEntity, it creates no
            // connection rows.
            foreach (var entity in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<Storage>().Add(entity);

                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<Storage> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }
    }
}
