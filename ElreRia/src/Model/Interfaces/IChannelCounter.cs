/*
 * Holds an integer counter per pair of channel id and key-value metadata id.
 */
namespace ElreRia.Model.Interfaces
{
    public interface IChannelCounter : IEntity
    {
        System.Guid KeyValueMetadataId { get; set; }
        System.Guid ChannelId { get; set; }
        int Counter { get; set; }
    }
}
