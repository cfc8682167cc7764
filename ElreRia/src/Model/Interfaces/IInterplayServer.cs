/*
 * Named, ordered Interplay server connection: address, port, secure connection flag, credentials,
 * workgroup and base folder, plus the targets linked to it.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IInterplayServer : INamedEntity, IOrderedEntity
    {
        string Server { get; set; }
        int Port { get; set; }
        bool UseSecureConnection { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Workgroup { get; set; }
        string BaseFolder { get; set; }
        ICollection< Target > Targets { get; set; }
    }
}
