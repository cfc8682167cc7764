/*
 * Abstract base holding the fields shared by one metadata element: its value, types, separator,
 * character limit, position Index and an optional link to a KeyValueMetadata.
 */
using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    public abstract class BaseMetadataElement : BaseEntity, IMetadataElement
    {
        public Separator Separator { get; set; }
        public string Value { get; set; }
        public MetadataType MetadataType { get; set; }
        public MetadataValueType MetadataValueType { get; set; }
        public int ValueMaxChars { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// This id is nullable, so an element may exist without any key-value metadata.
        /// </summary>
        public Guid? KeyValueMetadataId { get; set; }
        public virtual KeyValueMetadata KeyValueMetadata { get; set; }
        public string Name { get; set; }
    }
}
