using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a record profile; its tiers travel as TierDtos.
    /// </summary>
    public class RecordProfileDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public bool IsValid { get; set; }
        public List<TierDto> Tiers { get; set; }
        public List<ChannelDto> Channels { get; set; }
    }
}
