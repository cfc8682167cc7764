using System;
using System.Collections.Generic;
using System.Linq;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Tests.Utils
{
    /// <summary>
    /// The channel counters kept in a list instead of the database, for the naming tests.
    /// </summary>
    internal class InMemoryChannelCounterRepository : IChannelCounterRepository
    {
        private readonly List<ChannelCounter> _counters = new List<ChannelCounter>();

        public void SetCounter(IKeyValueMetadata keyValueMetadata, IChannel channel, int counter)
        {
            _counters.Add(new ChannelCounter { KeyValueMetadataId = keyValueMetadata.Id, ChannelId = channel.Id, Counter = counter });
        }

        public int GetNextChannelCounterValue(IKeyValueMetadata keyValueMetadata, IChannel channel)
        {
            var channelCounter = _counters.FirstOrDefault(x => x.ChannelId == channel.Id && x.KeyValueMetadataId == keyValueMetadata.Id);
            return channelCounter != null ? channelCounter.Counter : 0;
        }

        public void IncrementAllChannelCounterFor(IChannel channel)
        {
            _counters.Where(x => x.ChannelId == channel.Id).ToList().ForEach(x => x.Counter++);
        }

        public void ResetAllChannelCounterFor(IKeyValueMetadata keyValueMetadata)
        {
            _counters.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id).ToList().ForEach(x => x.Counter = 0);
        }

        public void InitializeAllChannelCounters(IChannel channel) => throw new NotSupportedException();
        public void DeleteAllChannelCountersFor(IChannel channel) => _counters.RemoveAll(x => x.ChannelId == channel.Id);
        public void InitializeAllChannelCounters(IKeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void DeleteAllChannelCountersFor(IKeyValueMetadata keyValueMetadata) => _counters.RemoveAll(x => x.KeyValueMetadataId == keyValueMetadata.Id);
        public void AddEntity(ChannelCounter entity) => _counters.Add(entity);
        public void UpdateEntity(ChannelCounter entity) { }
        public void DeleteEntity(ChannelCounter entity) => _counters.Remove(entity);
        public void ImportEntityCollection(IEnumerable<ChannelCounter> entities, bool deletePreviousEntities) => throw new NotSupportedException();
        public IEnumerable<ChannelCounter> GetEntities() => _counters;
        public bool EntityNameAlreadyExists(ChannelCounter entity) => false;
        public void DeleteAllEntities() => _counters.Clear();
    }
}
