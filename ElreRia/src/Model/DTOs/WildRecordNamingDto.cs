using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a wild record naming; its elements travel as WildRecordElementDtos.
    /// </summary>
    public class WildRecordNamingDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public bool IsValid { get; set; }
        public List<WildRecordElementDto> MetadataElements { get; set; }
    }
}
