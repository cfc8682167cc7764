using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a clip naming; its elements travel as ClipNamingElementDtos.
    /// </summary>
    public class ClipNamingDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public bool IsValid { get; set; }
        public List<ClipNamingElementDto> MetadataElements { get; set; }
        public List<ChannelDto> Channels { get; set; }
    }
}
