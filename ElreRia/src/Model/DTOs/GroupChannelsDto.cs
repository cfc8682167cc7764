using System;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// One link between a group and a channel, by their ids.
    /// </summary>
    public class GroupChannelsDto
    {
        public Guid Group { get; set; }
        public Guid Channel { get; set; }
    }
}
