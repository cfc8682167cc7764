/*
 * Stores file acceleration servers, returns them sorted by Index, and imports whole collections in
 * that order.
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
    public class FileAccelerationServerRepository : BaseRepository<FileAccelerationServer>, IFileAccelerationServerRepository
    {
        public FileAccelerationServerRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }

        /// <summary>
        /// When deletePreviousEntities is true, the existing rows are only marked for removal. The
        /// removal is committed with the first save in the loop, so an empty entities collection
        /// leaves it pending.
        /// </summary>
        public override void ImportEntityCollection(IEnumerable<FileAccelerationServer> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                ContextManager.Set<FileAccelerationServer>().RemoveRange(ContextManager.Set<FileAccelerationServer>());
            }
            foreach (var fileAccelerationServer in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<FileAccelerationServer>().Add(fileAccelerationServer);
                // Saving after each Add commits the servers one by one in ascending Index order.
                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<FileAccelerationServer> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }
    }
}
