/*
 * A clip-naming scheme made of ClipnamingElement items, which also holds the channels that use it.
 * The constructor starts Channels as an empty list rather than null.
 */
using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    public class Clipnaming : BaseNaming<ClipnamingElement>, IClipnaming
    {
        public Clipnaming()
        {
            Channels = new List<Channel>();
        }
        public virtual ICollection<Channel> Channels { get; set; }
    }
}
