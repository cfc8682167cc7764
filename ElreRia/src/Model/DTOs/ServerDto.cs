using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a server; its channels travel as ChannelDtos.
    /// </summary>
    public class ServerDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string ServerAddress { get; set; }
        public List<ChannelDto> Channels { get; set; }
    }
}
