/*
 * Repository for server-to-storage connection records: it creates or deletes the connections of a
 * given server or storage, and can generate a default set of connections.
 */
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IServerStorageConnectionRepository : IRepository<ServerStorageConnection>
    {
        void InitializeServerConnections(IServer server);
        void InitializeStorageConnections(IStorage storage);
        void DeleteServerConnections(IServer server);
        void DeleteStorageConnections(IStorage storage);
        void GenerateDefaultServerStorageConnections();
    }
}
