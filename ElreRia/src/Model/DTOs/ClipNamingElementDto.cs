/*
 * Carries one clip naming element as plain properties. Each link is held twice: once as a nullable
 * id and once as the matching DTO reference.
 */
using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a clip naming element, linked to its naming by ClipnamingId.
    /// </summary>
    public class ClipNamingElementDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public Separator Separator { get; set; }
        public string Value { get; set; }
        public MetadataType MetadataType { get; set; }
        public MetadataValueType MetadataValueType { get; set; }
        public int ValueMaxChars { get; set; }
        /// <summary>
        /// Nullable, so an element can be carried with no metadata key and value linked to it.
        /// </summary>
        public Guid? KeyValueMetadataId { get; set; }
        public KeyValueMetadataDto KeyValueMetadata { get; set; }
        public Guid? ClipnamingId { get; set; }
        public ClipNamingDto Clipnaming { get; set; }
    }
}
