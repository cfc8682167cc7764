/*
 * Holds an integer Counter for one channel id paired with one key-value metadata id. Both ids are
 * required.
 */
using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    public class ChannelCounter : BaseEntity, IChannelCounter
    {

        public Guid KeyValueMetadataId { get; set; }
        public Guid ChannelId { get; set; }
        public int Counter { get; set; }
    }
}
