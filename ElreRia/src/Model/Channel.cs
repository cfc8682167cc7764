/*
 * A channel record tied to one server by a required id. It also links optionally to a record
 * profile, a clipnaming and a tape-name key-value metadata, and it holds display fields such as
 * colour, visibility, name and Index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    public class Channel : BaseEntity, IChannel
    {
        public Channel()
        {
            // Every new channel starts with this opaque ARGB colour string until callers change
            // it.
            BackgroundColor = "#FF4C4C4C";
        }

        public string ChannelNumber { get; set; }
        public string TapeName { get; set; }

        /// <summary>
        /// The ForeignKey attribute names TapeNameElement as the navigation property this id maps
        /// to.
        /// </summary>
        [ForeignKey("TapeNameElement")] 
        public Guid? TapeNameElementId { get; set; }
        public virtual KeyValueMetadata TapeNameElement { get; set; }
        public virtual bool TapeNameElementFirst { get; set; }
        public bool IsVisible { get; set; }
        public Guid? RecordProfileId { get; set; }
        public virtual RecordProfile RecordProfile { get; set; }
        public Guid? ClipnamingId { get; set; }
        public virtual Clipnaming Clipnaming { get; set; }
        /// <summary>
        /// Unlike the nullable ids above, ServerId is a plain Guid, so a channel cannot be left
        /// without a server id.
        /// </summary>
        public Guid ServerId { get; set; }
        public virtual Server Server { get; set; }
        public string BackgroundColor { get; set; }
        public ICollection<Group> Groups { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
    }
}
