/*
 * Ordered profile that owns a collection of key/value metadata entries; it has no name of its own.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IMetadataProfile : IOrderedEntity
    {
        ICollection< KeyValueMetadata > MetadataCollection { get; set; }
    }
}
