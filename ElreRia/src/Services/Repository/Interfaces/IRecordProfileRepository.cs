/*
 * Repository for record profiles that also manages the tiers and targets below them. Tiers are
 * added to a profile and targets to a tier, and each can be updated or deleted on its own. The
 * owning profile can be found from a tier id or a target id, and tiers and targets are imported
 * together in one call.
 */
using System;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using System.Collections.Generic;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IRecordProfileRepository : IRepository< RecordProfile >
    {
        void AddTierToRecordProfile( RecordProfile recordProfile, Tier tier );
        void AddTargetToRecordProfile( Tier tier, Target target );
        
        void UpdateTier( Tier tier );
        void UpdateTarget( Target target );
        
        void DeleteTier(Tier tier );
        void DeleteTarget( Target target );

        RecordProfile GetRecordProfileForTier(Guid tierId);
        RecordProfile GetRecordProfileForTarget(Guid targetId);

        void ImportTiersAndTargets( IEnumerable< Tier > tiers, IEnumerable< Target > targets );
    }
}
