/*
 * Flat view of one naming part; unlike IMetadataElement, it exposes a read-only NamingKind and a
 * read-only flag, and its metadata link and owning naming are required, non-nullable Guids.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface INamingElement
    {
        int ValueMaxChars { get; set; }
        NamingKind NamingKind { get; }
        string Value { get; set; }
        MetadataType MetadataType { get; set; }
        MetadataValueType MetadataValueType { get; set; }
        string Name { get; set; }
        bool IsReadOnly { get; set; }
        Separator Separator { get; set; }

        Guid KeyValueMetadataId { get; set; }
        KeyValueMetadata KeyValueMetadata { get; set; }

        Guid NamingId { get; set; }
    }
}
