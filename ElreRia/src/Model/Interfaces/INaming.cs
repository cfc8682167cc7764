/*
 * Generic naming scheme: a named, ordered entity holding elements of a single metadata element
 * type, plus a validity flag.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface INaming<TMetadataElement> : INamedEntity, IOrderedEntity where TMetadataElement : IMetadataElement
    {
        ICollection<TMetadataElement> MetadataElements { get; set;  }
        bool IsValid { get; set; } 
    }
}
