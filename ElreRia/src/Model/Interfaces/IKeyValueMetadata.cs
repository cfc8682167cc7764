/*
 * A named, ordered metadata key and value that always belongs to a metadata profile, because
 * MetadataProfileId is a non-nullable Guid.
 */
using System;
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IKeyValueMetadata : INamedEntity, IOrderedEntity
    {
        Guid MetadataProfileId { get; set; }
        MetadataProfile MetadataProfile { get; set; }

        string Value { get; set; }
        /// <summary>
        /// Besides its value, an entry carries type, value type, a read-only flag, a length limit
        /// and a background colour, and holds back-references to the clip, folder and wild record
        /// elements and the channels that use it.
        /// </summary>
        MetadataType MetadataType { get; set; }
        MetadataValueType MetadataValueType { get; set;  }
        bool IsReadOnly { get; set; }
        int ValueMaxChars { get; set; }

        ICollection< ClipnamingElement > ClipnamingElements { get; set; }
        ICollection< FolderElement > FolderElements { get; set; }
        ICollection< WildRecordElement > WildRecordElements { get; set; }

        ICollection< Channel > Channels { get; set; }

        string BackgroundColor { get; set; }
    }
}
