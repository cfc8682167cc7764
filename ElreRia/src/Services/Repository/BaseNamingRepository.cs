/*
 * A repository for naming entities that each own metadata elements. It adds element-level edits,
 * keeps namings ordered by Index, and always clears elements before namings when wiping both.
 * Every write goes through the shared context's logging SaveChanges, and element edits publish an
 * update event for the owning naming.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class BaseNamingRepository<TBaseNaming, TMetadataElement> : BaseRepository<TBaseNaming>, INamingRepository<TBaseNaming, TMetadataElement>
        where TBaseNaming : BaseNaming<TMetadataElement>
        where TMetadataElement : BaseMetadataElement
    {
        public BaseNamingRepository(IContextManager context, IEventAggregator eventAggregator) : base(context, eventAggregator) 
        { }

        /// <summary>
        /// First throws if no stored element has the given Id. The naming is marked Modified so its
        /// own pending edits are written in the same SaveChanges as the delete. The event names the
        /// naming, not the element.
        /// </summary>
        public void RemoveMetadataElement(TBaseNaming naming, TMetadataElement metadataElement)
        {
            var element = ContextManager.Set<TMetadataElement>().First(x => x.Id == metadataElement.Id);
            ContextManager.Entry(element).State = System.Data.Entity.EntityState.Deleted;
            ContextManager.Entry(naming).State = System.Data.Entity.EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<TBaseNaming>(naming));
        }

        public void UpdateMetadataElement(TBaseNaming naming, TMetadataElement metadataElement)
        {
            // The element marked Modified is the instance the context tracks for that Id, so the
            // values saved are those held on that tracked instance.
            var element = ContextManager.Set<TMetadataElement>().First(x => x.Id == metadataElement.Id);
            ContextManager.Entry(element).State = System.Data.Entity.EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<TBaseNaming>(naming));
        }

        public IEnumerable<TMetadataElement> GetAllMetadataElements()
        {
            // Uses the non-generic set and filters with OfType. It returns a deferred query that
            // hits the database each time it is enumerated.
            return ContextManager.Set(typeof (TMetadataElement)).OfType<TMetadataElement>();
        }

        /// <summary>
        /// Replaces the whole element table: it queues removal of every stored element and the
        /// additions, then writes both in one SaveChanges.
        /// </summary>
        public void ImportElements(IEnumerable<TMetadataElement> elements)
        {
            ContextManager.Set<TMetadataElement>().RemoveRange(ContextManager.Set<TMetadataElement>());
            ContextManager.Set<TMetadataElement>().AddRange(elements);
            ContextManager.SaveChanges();
        }

        public override void ImportEntityCollection(IEnumerable<TBaseNaming> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                ContextManager.Set<TMetadataElement>().RemoveRange(ContextManager.Set<TMetadataElement>());
                ContextManager.Set<TBaseNaming>().RemoveRange(ContextManager.Set<TBaseNaming>());
            }
            // Namings are added in Index order, with a save after each one, so rows are inserted
            // in that order. Any queued removals are written with the first save. If the
            // collection is empty, no save runs here and the removals stay pending in the context.
            foreach (var entity in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<TBaseNaming>().Add(entity);
                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<TBaseNaming> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }

        public override void DeleteAllEntities()
        {
            // Elements are removed before namings, and both go out in one save.
            ContextManager.Set<TMetadataElement>().RemoveRange(ContextManager.Set<TMetadataElement>());
            ContextManager.Set<TBaseNaming>().RemoveRange(ContextManager.Set<TBaseNaming>());
            ContextManager.SaveChanges();
        }
    }
}
