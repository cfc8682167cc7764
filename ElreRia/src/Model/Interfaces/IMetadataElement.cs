/*
 * Common shape of clip, folder and wild record naming parts: name, separator, value, metadata and
 * value types, length limit and index, optionally linked to a key/value metadata entry through a
 * nullable id.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IMetadataElement : INamedEntity
    {
        Separator Separator { get; set; }       
        string Value { get; set; }
        MetadataType MetadataType { get; set; }
        MetadataValueType MetadataValueType { get; set; }
        int ValueMaxChars { get; set;  }
        int Index { get; set;  }


        Guid? KeyValueMetadataId { get; set; }
        KeyValueMetadata KeyValueMetadata { get; set; }
    }
}
