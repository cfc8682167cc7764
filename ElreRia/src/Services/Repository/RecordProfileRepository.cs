/*
 * Stores record profiles and the tiers and targets nested under them through the shared context
 * manager, and announces single adds and deletes through the event aggregator. Tier and target
 * edits are tracked on the context and then passed to UpdateEntity on the owning profile, which is
 * found by searching the Index-ordered profiles. Deletes cascade by hand: a profile removes its
 * tiers, each tier removes its targets, and every item removed that way gets its own deleted
 * event. Bulk removal takes targets, then tiers, then profiles, so children go before the items
 * that hold them.
 */
namespace ElreRia.Services.Repository
{
    #region Usings

    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using AutoMapper;

    using Caliburn.Micro;

    using ElreRia.Events.Repository;
    using ElreRia.Model;
    using ElreRia.Services.Repository.Interfaces;
    using System.Data.Entity;

    #endregion

    public class RecordProfileRepository : BaseRepository<RecordProfile>, IRecordProfileRepository
    {
        #region Constructors and Destructors

        public RecordProfileRepository(IContextManager contextManager, IEventAggregator eventAggregator)
            : base(contextManager, eventAggregator)
        {
        }

        #endregion

        /// <summary>
        /// Registers the tier with the context and attaches it to the profile before handing the
        /// profile to UpdateEntity, then publishes the added event.
        /// </summary>
        public void AddTierToRecordProfile(RecordProfile recordProfile, Tier tier)
        {
            ContextManager.Tiers.Add(tier);
            recordProfile.Tiers.Add(tier);
            UpdateEntity(recordProfile);
            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Tier>(tier));
        }

        /// <summary>
        /// The owning profile is found by the tier's Id, so the tier must already belong to a
        /// stored profile; otherwise First throws.
        /// </summary>
        public void AddTargetToRecordProfile(Tier tier, Target target)
        {
            ContextManager.Targets.Add(target);
            tier.Targets.Add(target);
            RecordProfile recordProfile = GetRecordProfileForTier(tier.Id);
            UpdateEntity(recordProfile);
            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Target>(target));
        }

        public void UpdateTier(Tier tier)
        {
            // Marks the tracked tier with the same Id as Modified, not the argument itself; First
            // throws if no tier has that Id.
            Tier tierToUpdate = ContextManager.Tiers.First(x => x.Id == tier.Id);
            ContextManager.Entry(tierToUpdate).State = EntityState.Modified;
            RecordProfile recordProfile = GetRecordProfileForTier(tier.Id);
            UpdateEntity(recordProfile);
        }

        public void UpdateTarget(Target target)
        {
            Target targetToUpdate = ContextManager.Targets.First(x => x.Id == target.Id);
            ContextManager.Entry(targetToUpdate).State = EntityState.Modified;
            RecordProfile recordProfile = GetRecordProfileForTarget(target.Id);
            UpdateEntity(recordProfile);
        }

        /// <summary>
        /// ExecuteDeleteTier publishes a deleted event for each of the tier's targets before the
        /// save, and the tier's own event follows the save.
        /// </summary>
        public void DeleteTier(Tier tier)
        {
            ExecuteDeleteTier(tier);
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<Tier>(tier));
        }

        public void DeleteTarget(Target target)
        {
            ExecuteDeleteTarget(target);
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<Target>(target));
        }

        public RecordProfile GetRecordProfileForTier(System.Guid tierId)
        {
            // Searches the Index-ordered profiles, so the first profile holding the tier is
            // returned; First throws when none does.
            return GetEntities().First(x => x.Tiers.Any(y => y.Id == tierId));
        }

        public RecordProfile GetRecordProfileForTarget(System.Guid targetId)
        {
            return GetEntities().First(x => x.Tiers.Any(y => y.Targets.Any(z => z.Id == targetId)));
        }

        /// <summary>
        /// Tiers are added before targets, each group in ascending Index order, and one SaveChanges
        /// persists them together; no events are published.
        /// </summary>
        public void ImportTiersAndTargets(IEnumerable<Tier> tiers, IEnumerable<Target> targets)
        {
            // Tiers
            foreach (Tier tier in tiers.OrderBy(x => x.Index))
            {
                ContextManager.Set<Tier>().Add(tier);
            }

            // Targets
            foreach (Target target in targets.OrderBy(x => x.Index))
            {
                ContextManager.Set<Target>().Add(target);
            }

            // Save's the changes on the context.
            ContextManager.SaveChanges();
        }

        public override void DeleteEntity(RecordProfile entity)
        {
            RecordProfile recordProfile = ContextManager.RecordProfiles.First(x => entity.Id == x.Id);

            // Iterates a copy of the tier list so removing tiers inside the loop cannot disturb
            // the enumeration.
            foreach (Tier tier in recordProfile.Tiers.ToList())
            {
                ExecuteDeleteTier(tier);
                EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<Tier>(tier));
            }

            ContextManager.RecordProfiles.Remove(entity);
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<RecordProfile>(entity));
        }

        public override void ImportEntityCollection(IEnumerable<RecordProfile> entities, bool deletePreviousEntities)
        {
            // Removes targets, then tiers, then profiles; with an empty entity list no SaveChanges
            // runs in this method.
            if (deletePreviousEntities)
            {
                ContextManager.Set<Target>().RemoveRange(ContextManager.Set<Target>());
                ContextManager.Set<Tier>().RemoveRange(ContextManager.Set<Tier>());
                ContextManager.Set<RecordProfile>().RemoveRange(ContextManager.Set<RecordProfile>());
            }

            // Each profile is added and saved on its own call, in ascending Index order.
            foreach (RecordProfile entity in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<RecordProfile>().Add(entity);
                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<RecordProfile> GetEntities()
        {
            // Lookups in this class that go through GetEntities, such as the owner searches, see
            // profiles in ascending Index order.
            return base.GetEntities().OrderBy(x => x.Index);
        }

        public override void DeleteAllEntities()
        {
            ContextManager.Set<Target>().RemoveRange(ContextManager.Set<Target>());
            ContextManager.Set<Tier>().RemoveRange(ContextManager.Set<Tier>());
            ContextManager.Set<RecordProfile>().RemoveRange(ContextManager.Set<RecordProfile>());

            ContextManager.SaveChanges();
        }

        private void ExecuteDeleteTier(Tier tier)
        {
            // Works on the tracked tier found by Id and copies its target list before the loop so
            // removals do not alter what is being enumerated; each target gets its own deleted
            // event.
            Tier tierToRemove = ContextManager.Tiers.First(x => x.Id == tier.Id);
            foreach (Target target in tierToRemove.Targets.ToList())
            {
                ExecuteDeleteTarget(target);
                EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<Target>(target));
            }

            ContextManager.Tiers.Remove(tier);
        }

        private void ExecuteDeleteTarget(Target target)
        {
            // The owning tier is found by the target's TierId and marked Modified after the target
            // is removed; First throws if no tier has that Id.
            Tier tier = ContextManager.Tiers.First(x => x.Id == target.TierId);
            ContextManager.Targets.Remove(target);
            ContextManager.Entry(tier).State = EntityState.Modified;
        }
    }
}
