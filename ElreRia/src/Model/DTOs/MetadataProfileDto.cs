using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a metadata profile; its entries travel as KeyValueMetadataDtos.
    /// </summary>
    public class MetadataProfileDto
    {
        public Guid Id { get; set; }
        public int Index { get; set; }
        public List<KeyValueMetadataDto> MetadataCollection { get; set; }
    }
}
