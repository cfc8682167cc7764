/*
 * Keeps one counter row per pair of channel and counter-type metadata, each starting at 0. The
 * InitializeAllChannelCounters overloads create these rows and the DeleteAllChannelCountersFor
 * overloads remove them, both through the shared ContextManager. Reads, resets and increments each
 * open a separate ContextManager, and resets and increments then publish an event on the UI
 * thread.
 */
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels;

namespace ElreRia.Services.Repository
{
    public class ChannelCounterRepository : BaseRepository<ChannelCounter>, IChannelCounterRepository
    {
        public ChannelCounterRepository(IContextManager contextManager, IEventAggregator eventAggregator)
            : base(contextManager, eventAggregator) { }

        /// <summary>
        /// Adds a zero counter for the channel against every KeyValueMetadata whose value type is
        /// Counter; metadata of any other value type gets no row.
        /// </summary>
        public void InitializeAllChannelCounters(IChannel channel)
        {
            foreach (var keyValueMetadata in ContextManager.KeyValueMetadatas.Where(x => x.MetadataValueType == MetadataValueType.Counter))
            {
                var channelCounter = new ChannelCounter
                                     {
                                         ChannelId = channel.Id,
                                         Counter = 0,
                                         KeyValueMetadataId = keyValueMetadata.Id
                                     };
                ContextManager.ChannelCounters.Add(channelCounter);
            }
            ContextManager.SaveChanges();
        }

        /// <summary>
        /// Returns the stored Counter for this channel and metadata unchanged, or 0 when no row
        /// exists; it reads through a separate context and modifies nothing.
        /// </summary>
        public int GetNextChannelCounterValue(IKeyValueMetadata keyValueMetadata, IChannel channel)
        {
            using (var freshContext = new ContextManager())
            {
                var channelCounter = freshContext.ChannelCounters.FirstOrDefault(x => x.ChannelId == channel.Id && x.KeyValueMetadataId == keyValueMetadata.Id);
                return channelCounter != null ? channelCounter.Counter : 0;
            }
        }

        /// <summary>
        /// Sets every channel's counter for this metadata back to 0 in a separate context and saves
        /// before the reset is announced with the metadata Id.
        /// </summary>
        public void ResetAllChannelCounterFor(IKeyValueMetadata keyValueMetadata)
        {
            using (var freshContext = new ContextManager())
            {
                foreach (var channelCounter in freshContext.ChannelCounters.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
                {
                    channelCounter.Counter = 0;
                    freshContext.Entry(channelCounter).State = EntityState.Modified;
                }
                freshContext.SaveChanges();
            }
            // The publish is not awaited, so subscribers may run after this method has returned.
            EventAggregator.PublishOnUIThreadAsync(new ResetAllChannelCountersByKeyValueMetadata(keyValueMetadata.Id));
        }

        public void DeleteAllChannelCountersFor(IKeyValueMetadata keyValueMetadata)
        {
            foreach (var channelCounter in ContextManager.ChannelCounters.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                ContextManager.Entry(channelCounter).State = EntityState.Deleted;
            }
            ContextManager.SaveChanges();
        }

        /// <summary>
        /// Adds one to every counter row of the channel, whatever its metadata, so a value of 4
        /// becomes 5. All rows are saved together before the event carrying the channel is
        /// published.
        /// </summary>
        public void IncrementAllChannelCounterFor(IChannel channel)
        {
            using (var freshContext = new ContextManager())
            {
                   foreach (var channelCounter in freshContext.ChannelCounters.Where(x => x.ChannelId == channel.Id))
                    {
                        channelCounter.Counter += 1;
                        freshContext.Entry(channelCounter).State = EntityState.Modified;
                    }

                Logger.Info("Channel counters incremented");
                freshContext.SaveChanges();
            }
            EventAggregator.PublishOnUIThreadAsync(new ChannelCountersIncrementedEvent(channel));
        }

        /// <summary>
        /// Same removal as the metadata overload, but it selects rows by channel.
        /// </summary>
        public void DeleteAllChannelCountersFor(IChannel channel)
        {
            foreach (var channelCounter in ContextManager.ChannelCounters.Where(x => x.ChannelId == channel.Id))
            {
                ContextManager.Entry(channelCounter).State = EntityState.Deleted;
            }
            ContextManager.SaveChanges();
        }

        /// <summary>
        /// Counterpart of the channel overload: gives every existing channel a zero counter for the
        /// given metadata. It does not check the metadata's value type, so the caller decides that
        /// it is a counter.
        /// </summary>
        public void InitializeAllChannelCounters(IKeyValueMetadata keyValueMetadata)
        {
            foreach (var channel in ContextManager.Channels)
            {
                var channelCounter = new ChannelCounter
                {
                    ChannelId = channel.Id,
                    Counter = 0,
                    KeyValueMetadataId = keyValueMetadata.Id
                };
                ContextManager.ChannelCounters.Add(channelCounter);
            }
            ContextManager.SaveChanges();
        }
    }
}
