/*
 * Named, ordered server with an address and its channels.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IServer : INamedEntity, IOrderedEntity
    {
        string ServerAddress { get; set; }
        ICollection<Channel> Channels { get; set;  }
    }
}
