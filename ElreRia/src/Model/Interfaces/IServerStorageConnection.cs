/*
 * Entity that links one server id to one storage id, with a flag saying whether the two are
 * connected.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IServerStorageConnection : IEntity
    {
        Guid ServerId { get; set; }
        Guid StorageId { get; set; }
        bool AreConnected { get; set; }
    }
}
