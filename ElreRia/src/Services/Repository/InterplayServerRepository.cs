/*
 * Stores Interplay servers, returns them sorted by Index, and imports whole collections in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class InterplayServerRepository : BaseRepository<InterplayServer>, IInterplayServerRepository
    {
        public InterplayServerRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }

        /// <summary>
        /// Previous rows are only marked for removal here and are committed with the first save in
        /// the loop. An empty entities collection saves nothing.
        /// </summary>
        public override void ImportEntityCollection(IEnumerable<InterplayServer> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                ContextManager.Set<InterplayServer>().RemoveRange(ContextManager.Set<InterplayServer>());
            }
            foreach (var interplayServer in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<InterplayServer>().Add(interplayServer);
                // One save per server commits them in ascending Index order; for example, indexes
                // 2, 0 and 1 are saved as 0, 1 and 2.
                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<InterplayServer> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }
    }
}
