/*
 * Stores channels, returns them sorted by Index, and saves channel edits through a separate
 * ContextManager before announcing them on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository
{
    public class ChannelRepository : BaseRepository<Channel>, IChannelRepository
    {
        public ChannelRepository(IContextManager contextManager, IEventAggregator eventAggregator)
            : base(contextManager, eventAggregator) { }

        /// <summary>
        /// AddOrUpdate matches the channel by its key and inserts it when absent; it writes all of
        /// the channel's properties, not only the name. The update event follows the save.
        /// </summary>
        public void UpdateChannelName(Channel channel)
        {
            using (var freshContext = new ContextManager())
            {
                freshContext.Channels.AddOrUpdate(channel);
                freshContext.SaveChanges();
            }
            EventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<Channel>(channel));
        }

        public override IEnumerable<Channel> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }
    }
}
