/*
 * Named, ordered file acceleration server: address, port, secure connection flag and server type,
 * plus the targets linked to it.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IFileAccelerationServer : INamedEntity, IOrderedEntity
    {
        string Server { get; set; }
        int Port { get; set; }
        bool UseSecureConnection { get; set; }
        FileAccelerationServerType Type { get; set; }
        ICollection< Target > Targets { get; set; }
    }
}
