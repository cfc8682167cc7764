using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// Whether a server reaches a storage. ServerId has no foreign key, because it can also hold
    /// the controller's own Guid, which is not a stored server.
    /// </summary>
    public class ServerStorageConnection : BaseEntity, IServerStorageConnection
    {
        public Guid ServerId { get; set; }
        public Guid StorageId { get; set; }
        public bool AreConnected { get; set; }
    }
}
