using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a group. Channels is filled when a group is copied out, so the group's
    /// links can be listed; it is not written to a file, because the links travel as
    /// GroupChannelsDtos and the channels themselves as ChannelDtos.
    /// </summary>
    public class GroupDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string BackgroundColor { get; set; }

        [XmlIgnore]
        [IgnoreDataMember]
        public List<ChannelDto> Channels { get; set; }
    }
}
