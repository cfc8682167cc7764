/*
 * Describes a channel entity with its number, tape name, visibility and background colour, tied to
 * a server and groups, with optional links to a record profile, a clip naming and a tape-name
 * metadata element.
 */
using System;
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IChannel : INamedEntity, IEntity, IOrderedEntity
    {
        string ChannelNumber { get; set; }

        string TapeName { get; set; }

        Nullable<Guid> TapeNameElementId { get; set; }

        KeyValueMetadata TapeNameElement { get; set; }

        bool TapeNameElementFirst { get; set; }
        bool IsVisible { get; set; }

        Nullable<Guid> RecordProfileId { get; set; }

        RecordProfile RecordProfile { get; set; }

        Nullable<Guid> ClipnamingId { get; set; }

        Clipnaming Clipnaming { get; set; }

        /// <summary>
        /// ServerId is a non-nullable Guid, unlike the optional ids above, so every channel carries
        /// one.
        /// </summary>
        System.Guid ServerId { get; set; }

        Server Server { get; set; }

        string BackgroundColor { get; set; }

        ICollection<Group> Groups { get; set; }
    }
}
