/*
 * Manages storages and how servers reach them. Monitoring is started, updated and stopped per
 * storage. A connection can be tested from a raw path, credentials and storage type for a given
 * server. Reachability is checked for a server and storage pair, and space information is looked
 * up by storage id.
 */
using System;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services
{
    [Singleton]
    public interface IStorageConsistencyManager
    {
        void StartMonitoringStorage( IStorage storage );
        void UpdateStorage( IStorage storage );
        void StopMonitoringStorage( IStorage storage );
        TestStorageConnectionResult TestStorageConnection( string path, string username, string password, StorageType storageType, IServer server );
        StorageExistResult ServerCanConnectToStorage( IServer server, IStorage storage );
        StorageSpaceInfo GetStorageSpaceInfo( Guid storageId );
    }
}
