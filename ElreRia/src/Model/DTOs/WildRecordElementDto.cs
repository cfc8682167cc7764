using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a wild record naming element, linked to its naming by WildRecordNamingId.
    /// </summary>
    public class WildRecordElementDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public Separator Separator { get; set; }
        public string Value { get; set; }
        public MetadataType MetadataType { get; set; }
        public MetadataValueType MetadataValueType { get; set; }
        public int ValueMaxChars { get; set; }
        public Guid? KeyValueMetadataId { get; set; }
        public KeyValueMetadataDto KeyValueMetadata { get; set; }
        public Guid? WildRecordNamingId { get; set; }
        public WildRecordNamingDto WildRecordNaming { get; set; }
    }
}
