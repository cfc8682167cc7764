using System;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a channel; its server, record profile, clip naming and tape name element are linked by id.
    /// </summary>
    public class ChannelDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string ChannelNumber { get; set; }
        public string TapeName { get; set; }
        public Guid? TapeNameElementId { get; set; }
        public KeyValueMetadataDto TapeNameElement { get; set; }
        public bool TapeNameElementFirst { get; set; }
        public bool IsVisible { get; set; }
        public Guid? RecordProfileId { get; set; }
        public RecordProfileDto RecordProfile { get; set; }
        public Guid? ClipnamingId { get; set; }
        public ClipNamingDto Clipnaming { get; set; }
        public Guid ServerId { get; set; }
        public ServerDto Server { get; set; }
        public string BackgroundColor { get; set; }
    }
}
