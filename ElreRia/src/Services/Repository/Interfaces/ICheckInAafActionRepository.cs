/*
 * Repository for AAF check-in actions that adds and deletes them in batches and can list the ones
 * not yet persisted.
 */
using System.Collections.Generic;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [ Singleton ]
    public interface ICheckInAafActionRepository : IRepository< CheckInAafAction >, IHaveEntitiesNotPersisted< CheckInAafAction >
    {
        void AddRange( IEnumerable< CheckInAafAction > checkInAafActions );
        void DeleteAllEntities( IEnumerable< CheckInAafAction > checkInAafAction );
    }
}
