using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// An element offered in a naming editor's palette, before it is copied into a naming as a
    /// stored metadata element; its kind and NamingId tie it to the naming that offers it.
    /// </summary>
    public class NamingElement : INamingElement
    {
        public NamingElement(NamingKind namingKind)
        {
            NamingKind = namingKind;
        }

        public int ValueMaxChars { get; set; }
        public NamingKind NamingKind { get; private set; }
        public string Value { get; set; }
        public MetadataType MetadataType { get; set; }
        public MetadataValueType MetadataValueType { get; set; }
        public string Name { get; set; }
        public bool IsReadOnly { get; set; }
        public Separator Separator { get; set; }
        public Guid KeyValueMetadataId { get; set; }
        public KeyValueMetadata KeyValueMetadata { get; set; }
        public Guid NamingId { get; set; }
    }
}
