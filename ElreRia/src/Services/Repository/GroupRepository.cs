/*
 * Stores groups in the shared context, sorted by Index on read, and also offers a read through a
 * separate context. Adding a group saves at once and publishes an added event. Importing inserts
 * groups one save at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class GroupRepository : BaseRepository<Group>, IGroupRepository
    {
        public GroupRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }

        /// <summary>
        /// ToList runs the query before the separate context is disposed, so callers get a finished
        /// list that the shared context does not track.
        /// </summary>
        public IEnumerable<Group> GetEntitiesNotPersisted()
        {
            using (var contextManager = new ContextManager())
            {
                return contextManager.Groups.ToList();
            }
        }

        public override void AddEntity(Group entity)
        {
            ContextManager.Entry(entity).State = EntityState.Added;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Group>(entity));
        }

        public override void ImportEntityCollection(IEnumerable<Group> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                ContextManager.Set<Group>().RemoveRange(ContextManager.Set<Group>());
            }
            foreach (var group in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<Group>().Add(group);
                // With an empty collection no save runs, so a requested removal stays pending.
                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<Group> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }
    }
}
