/*
 * Named, ordered group of channels, with a background colour kept as a string.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IGroup : INamedEntity, IOrderedEntity
    {
        string BackgroundColor { get; set; }
        ICollection< Channel > Channels { get; set;  }
    }
}
