/*
 * Repository of counters, each tied to a channel and a key/value metadata entry. Counters are
 * created or deleted from either side, incremented for a channel, reset for a metadata entry, and
 * read as the next value for one pair.
 */
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IChannelCounterRepository : IRepository< ChannelCounter >
    {
        /// <summary>
        /// These overloads and the two below differ only in parameter type: one works from the
        /// channel side, the other from the metadata side.
        /// </summary>
        void InitializeAllChannelCounters( IChannel channel );
        void DeleteAllChannelCountersFor( IChannel channel );

        void InitializeAllChannelCounters(IKeyValueMetadata keyValueMetadata);
        void DeleteAllChannelCountersFor(IKeyValueMetadata keyValueMetadata);

        void IncrementAllChannelCounterFor( IChannel channel );

        int GetNextChannelCounterValue( IKeyValueMetadata keyValueMetadata, IChannel channel );

        void ResetAllChannelCounterFor(IKeyValueMetadata keyValueMetadata);
    }
}
