/*
 * Clip naming scheme built from clip naming elements and linked to a collection of channels.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IClipnaming : INaming< ClipnamingElement >
    {
        ICollection<Channel> Channels { get; set; }
    }
}
