/*
 * Interface marked Singleton that stores a batch of AAF check-in actions in the database.
 */
using System.Collections.Generic;
using ElreRia.Utils;

namespace ElreRia.Services
{
    [ Singleton ]
    public interface ICheckInAafManager
    {
        void AddCheckInActionsToDatabase( List< CheckInAafAction > checkInAafActions );
    }
}
