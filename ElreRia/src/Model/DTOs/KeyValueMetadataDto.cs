/*
 * Carries one metadata key and value of a profile. Its lists hold the clip, folder and wild record
 * elements and the channels that refer to it.
 */
using System;
using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a metadata key and value, linked to its profile by MetadataProfileId.
    /// </summary>
    public class KeyValueMetadataDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Not nullable, so every entry carries a profile id, and an unset one reads as Guid.Empty.
        /// </summary>
        public Guid MetadataProfileId { get; set; }
        public MetadataProfileDto MetadataProfile { get; set; }
        public string Value { get; set; }
        public MetadataType MetadataType { get; set; }
        public MetadataValueType MetadataValueType { get; set; }
        public bool IsReadOnly { get; set; }
        public int ValueMaxChars { get; set; }
        public string BackgroundColor { get; set; }
        public List<ClipNamingElementDto> ClipnamingElements { get; set; }
        public List<FolderElementDto> FolderElements { get; set; }
        public List<WildRecordElementDto> WildRecordElements { get; set; }
        public List<ChannelDto> Channels { get; set; }
    }
}
