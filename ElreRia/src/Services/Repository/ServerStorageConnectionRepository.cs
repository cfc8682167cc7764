/*
 * Keeps the server–storage connection rows in step with the servers and storages in the shared
 * ContextManager. Each storage gets one connected row per server, plus one for a controller id
 * parsed from AppBootstrapper.ControllerGuid. Rows are built for all storages at once or for one
 * new storage; for a new server, only the per-storage rows are added. Matching rows are removed
 * when a server or storage is deleted, and each method commits with its own SaveChanges.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class ServerStorageConnectionRepository : BaseRepository<ServerStorageConnection>, IServerStorageConnectionRepository
    {
        public ServerStorageConnectionRepository(IContextManager contextManager, IEventAggregator eventAggregator) : base(contextManager, eventAggregator)
        {
        }


        /// <summary>
        /// DeleteAllEntities runs before any row is added. With 3 storages and 2 servers, the
        /// rebuild then adds 3 × (2 + 1) = 9 connected rows and saves them once at the end.
        /// </summary>
        public void GenerateDefaultServerStorageConnections()
        {
            DeleteAllEntities();

            // Guid.Parse throws FormatException if the controller id is not a valid GUID, and that
            // happens before any row is added.
            var controllerGuid = Guid.Parse(AppBootstrapper.ControllerGuid);

            foreach (var disk in ContextManager.Storages)
            {
                foreach (var server in ContextManager.Servers)
                {
                    var newRelation = CreateNewServerStorageConnection(server, disk);

                    ContextManager.ServerStorageConnections.Add(newRelation);
                }

                var controllerRelation = new ServerStorageConnection
                {
                    AreConnected = true,
                    ServerId = controllerGuid,
                    StorageId = disk.Id
                };

                ContextManager.ServerStorageConnections.Add(controllerRelation);
            }
            
            ContextManager.SaveChanges();
        }

        /// <summary>
        /// Adds one connected row between the given server and each storage. No controller row is
        /// added here.
        /// </summary>
        public void InitializeServerConnections(IServer server)
        {
            foreach (var disk in ContextManager.Storages)
            {
                var newRelation = CreateNewServerStorageConnection(server, disk);

                ContextManager.ServerStorageConnections.Add(newRelation);
            }

            ContextManager.SaveChanges();
        }

        /// <summary>
        /// With 2 servers, this adds 3 rows for the storage: one per server and one for the
        /// controller id.
        /// </summary>
        public void InitializeStorageConnections(IStorage storage)
        {
            foreach (var server in ContextManager.Servers)
            {
                var newRelation = CreateNewServerStorageConnection(server, storage);

                ContextManager.ServerStorageConnections.Add(newRelation);
            }

            var controllerGuid = Guid.Parse(AppBootstrapper.ControllerGuid);

            var controllerRelation = new ServerStorageConnection
            {
                AreConnected = true,
                ServerId = controllerGuid,
                StorageId = storage.Id
            };

            ContextManager.ServerStorageConnections.Add(controllerRelation);

            ContextManager.SaveChanges();
        }

        /// <summary>
        /// Every row carrying this server's id is marked Deleted, and all of them are committed in
        /// one SaveChanges.
        /// </summary>
        public void DeleteServerConnections(IServer server)
        {
            foreach (var connection in ContextManager.ServerStorageConnections.Where(x => x.ServerId == server.Id))
            {
                ContextManager.Entry(connection).State = System.Data.Entity.EntityState.Deleted;
            }

            ContextManager.SaveChanges();
        }

        public void DeleteStorageConnections(IStorage storage)
        {
            foreach (var connection in ContextManager.ServerStorageConnections.Where(x => x.StorageId == storage.Id))
            {
                ContextManager.Entry(connection).State = System.Data.Entity.EntityState.Deleted;
            }

            ContextManager.SaveChanges();
        }

        /// <summary>
        /// Every generated row starts connected; only the two ids differ.
        /// </summary>
        private static ServerStorageConnection CreateNewServerStorageConnection(IServer server, IStorage disk)
        {
            return new ServerStorageConnection
            {
                ServerId = server.Id,
                AreConnected = true,
                StorageId = disk.Id
            };
        }
    }
}
