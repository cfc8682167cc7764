/*
 * Event message carrying the Guid of one key-value metadata entry, set once in the constructor.
 */
namespace ElreRia.Events
{
    public class ResetAllChannelCountersByKeyValueMetadata
    {
        public System.Guid KeyValueMetadataId { get; private set; }

        public ResetAllChannelCountersByKeyValueMetadata(System.Guid keyValueMetadataId)
        {
            KeyValueMetadataId = keyValueMetadataId;
        }
    }
}
