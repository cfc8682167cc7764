using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    /// <summary>
    /// Pending AAF check-in jobs. The check-in thread reads them through a fresh context, so it
    /// sees only jobs already saved.
    /// </summary>
    public class CheckInAafActionRepository : BaseRepository<CheckInAafAction>, ICheckInAafActionRepository
    {
        public CheckInAafActionRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }

        public void AddRange(IEnumerable<CheckInAafAction> checkInAafActions)
        {
            ContextManager.CheckInAafActions.AddRange(checkInAafActions);
            ContextManager.SaveChanges();
        }

        /// <summary>
        /// The jobs may come from another context, so each is removed by its Id from the shared
        /// one; jobs no longer stored are skipped.
        /// </summary>
        public void DeleteAllEntities(IEnumerable<CheckInAafAction> checkInAafActions)
        {
            var ids = checkInAafActions.Select(x => x.Id).ToList();
            ContextManager.CheckInAafActions.RemoveRange(ContextManager.CheckInAafActions.Where(x => ids.Contains(x.Id)));
            ContextManager.SaveChanges();
        }
    }
}
