/*
 * Keeps storage definitions in the database in step with the SystemInfo SOAP service on each
 * server, and caches the disk space those services report. A background thread started by the
 * constructor repeats a pass about every second. For each monitored storage and each server, the
 * pass asks whether the service knows the storage, adds it if missing, sends an update if its
 * details differ, and otherwise records the reported space. The public methods push add, update
 * and remove requests to every service on demand, or query one server. The space cache is shared
 * between the polling thread and callers under a lock on the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.SystemInfoSOAP;

namespace ElreRia.Services
{
    public class StorageConsistencyManager : IStorageConsistencyManager
    {
        private readonly IServerRepository _serverRepository;
        private readonly Thread _storageConsistencyThread;
        private readonly IStorageRepository _storageRepository;
        /// <summary>
        /// Written by the background thread and read by GetStorageSpaceInfo on other threads; both
        /// sides lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<Guid, StorageSpaceInfo> _storageSpaceDictionary;
        public IEventAggregator EventAggregator { get; }

        /// <summary>
        /// The polling thread starts as soon as an instance is built. As a background thread, it
        /// does not keep the process alive on exit.
        /// </summary>
        public StorageConsistencyManager(IEventAggregator eventAggregator, IServerRepository serverRepository, IStorageRepository storageRepository)
        {
            _serverRepository = serverRepository;
            _storageRepository = storageRepository;
            EventAggregator = eventAggregator;

            _storageSpaceDictionary = new Dictionary<Guid, StorageSpaceInfo>();

            _storageConsistencyThread = new Thread(StorageConsistencyThread) 
            { 
                IsBackground = true, 
                Name = "Storage Consistency Thread"
            };
            _storageConsistencyThread.Start();
        }

        /// <summary>
        /// The request is built once and sent to each service. A failure on one server is logged
        /// and the loop moves on, so the remaining servers are still updated.
        /// </summary>
        public void UpdateStorage(IStorage storage)
        {
            Logger.Info($"Starting to update storage {storage.Name} to services");
            var request = SystemInfoHelper.CreateUpdateStorageRequest(storage);

            foreach (var server in GetSystemInfoServiceList())
            {
                try
                {
                    using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                    {
                        var response = client.UpdateStorage(request);
                        if (!SystemInfoHelper.IsBaseResponseOk(response.@base))
                        {
                            Logger.Error("Error updating storage in server " + server.ServerAddress + ":\n" +
                                                response.@base.message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Error updating storage:\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Only the given server is asked. An OK reply is returned at once, and a failed reply is
        /// returned as the result. If the call or the cast to Server throws, nothing is added to
        /// the list, and the caller gets the fixed no-reply message.
        /// </summary>
        public TestStorageConnectionResult TestStorageConnection(string path, string username, string password, StorageType storageType, IServer server)
        {
            Logger.Info($"Starting to test storage {path} connection from services");
            var request = SystemInfoHelper.CreateTestStorageConnectionRequest(path, username, password, storageType);
            var results = new List<TestStorageConnectionResult>();

            try
            {
                using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                {
                    var response = client.TestStorageConnection(request);
                    var result = new TestStorageConnectionResult(response, server.Name,
                        SystemInfoHelper.IsMresControllerServerObject((Server)server));

                    if (result.IsResultOk)
                        return result;

                    results.Add(result);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Error while testing storage connection:\n\n" + ex.Message);
            }

            if (!results.Any())
                return new TestStorageConnectionResult("No reply from System Info services. Please make sure the System Info services are running on each mRes server.");

            return results.First();
        }

        public StorageExistResult ServerCanConnectToStorage(IServer server, IStorage storage)
        {
            var request = SystemInfoHelper.CreateStorageExistRequest(storage);

            // An unmonitored storage is answered without contacting the server.
            if (!storage.IsMonitored)
                return new StorageExistResult("Storage is not being monitored");

            try
            {
                using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                {
                    var response = client.StorageExist(request);
                    return new StorageExistResult(response);
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                Logger.Warn("Error while testing storage connection:\n\n" + ex.Message);
                return new StorageExistResult("SystemInfo service is not running on '" + server.Name + "'");
            }
            catch (Exception ex)
            {
                Logger.Warn("Error while testing storage connection:\n\n" + ex.Message);
                return new StorageExistResult(ex.Message);
            }
        }

        /// <summary>
        /// Returns null when no space info has been recorded for the storage yet. This happens, for
        /// example, before the first pass or while every server reports it missing or mismatched.
        /// </summary>
        public StorageSpaceInfo GetStorageSpaceInfo(Guid storageId)
        {
            lock (_storageSpaceDictionary)
            {
                if (!_storageSpaceDictionary.ContainsKey(storageId))
                    return null;

                return _storageSpaceDictionary[storageId];
            }
        }

        /// <summary>
        /// Sends an add request for the storage to every service, logging per-server failures and
        /// continuing.
        /// </summary>
        public void StartMonitoringStorage(IStorage storage)
        {
            Logger.Info($"Starting to add storage {storage.Name} to services");
            var request = SystemInfoHelper.CreateAddStorageRequest(storage);

            foreach (var server in GetSystemInfoServiceList())
            {
                try
                {
                    using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                    {
                        var response = client.AddStorage(request);
                        if (!SystemInfoHelper.IsBaseResponseOk(response.@base))
                        {
                            Logger.Error("Error adding new storage in server " + server.ServerAddress + ":\n" +
                                              response.@base.message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Error adding new storage:\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends a remove request to every service, logging each server's failure by name and
        /// continuing.
        /// </summary>
        public void StopMonitoringStorage(IStorage storage)
        {
            Logger.Info($"Starting to remove storage {storage.Name} from services");
            var request = SystemInfoHelper.CreateRemoveStorageRequest(storage);

            foreach (var server in GetSystemInfoServiceList())
            {
                try
                {
                    using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                    {
                        var response = client.RemoveStorage(request);
                        if (!SystemInfoHelper.IsBaseResponseOk(response.@base))
                        {
                            Logger.Error($"Error deleting storage {storage.Name} from " +
                                              $"server {server.Name}:\n{response.@base.message}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error deleting storage {storage.Name} from " +
                                      $"server {server.Name}:\n{ex.Message}");
                }
            }
        }

        /// <summary>
        /// Servers come from a fresh context, so servers not yet saved are left out. The list is
        /// rebuilt on every call, so polling picks up saved server changes within one pass. The
        /// controller server is appended only when the ValidateCredentialsController setting is on.
        /// </summary>
        private IEnumerable<Server> GetSystemInfoServiceList()
        {
            var list = _serverRepository.GetEntitiesNotPersisted().ToList();
            if (Settings.Default.ValidateCredentialsController)
                list.Add(SystemInfoHelper.CreatemResControllerServer());

            return list;
        }

        // ReSharper disable once FunctionNeverReturns
        private void StorageConsistencyThread()
        {
            while (true)
            {
                ControllerStoragesExistInAllServices();
                RemoveStoragesNotMonitoredFromDictionary();
                // The one-second sleep comes after a full pass, so the time between passes is the
                // pass time plus one second.
                Thread.Sleep(1000);
            }
        }

        private void RemoveStoragesNotMonitoredFromDictionary()
        {
            // ToList copies the entries so they can be removed while looping. Each entry rereads
            // storages from the database. Only entries whose storage still exists and is
            // unmonitored are removed, and entries for storages no longer found stay in the cache.
            foreach (var storageSpaceInfo in _storageSpaceDictionary.ToList())
            {
                var storage = _storageRepository
                    .GetEntitiesNotPersisted()
                    .FirstOrDefault(x => x.Id == storageSpaceInfo.Key);

                if (storage != null && !storage.IsMonitored)
                {
                    lock (_storageSpaceDictionary)
                        _storageSpaceDictionary.Remove(storageSpaceInfo.Key);
                }
            }
        }

        private void ControllerStoragesExistInAllServices()
        {
            // Only saved storages that are monitored are checked, and the server list is fetched
            // again for each storage. Any exception for one server is logged, and the loop
            // continues with the next.
            foreach (var storage in _storageRepository.GetEntitiesNotPersisted().Where(x => x.IsMonitored))
            {
                foreach (var server in GetSystemInfoServiceList())
                {
                    try
                    {
                        using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                        {
                            var response = client.StorageExist(SystemInfoHelper.CreateStorageExistRequest(storage));
                            if (!response.storageexist)
                            {
                                if (!storage.IsMonitored)
                                    break;

                                // The add request's response is not checked; the next pass asks
                                // the same server again.
                                client.AddStorage(SystemInfoHelper.CreateAddStorageRequest(storage));
                            }
                            else if (!DoesStorageInServerMatchStorageInController(response.storage, storage))
                            {
                                // When the server's copy differs, it is updated and no space info
                                // is recorded from that server in this pass.
                                UpdateStorageOnServer(storage, server);
                            }
                            else
                            {
                                UpdateSpaceStorageDictionary(storage, response);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error while getting storages to keep consistency:\n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the newest report per storage across all servers. The first report is stored, and
        /// a later one replaces it only with a strictly greater lastconnectedtimestamp. For
        /// example, server A reports 100 and is stored, server B reports 90 and is ignored, and a
        /// later report of 120 replaces it. Equal timestamps keep the earlier report.
        /// </summary>
        private void UpdateSpaceStorageDictionary(Model.Storage storage, StorageExistResponse response)
        {
            lock (_storageSpaceDictionary)
            {
                if (!_storageSpaceDictionary.ContainsKey(storage.Id))
                {
                    _storageSpaceDictionary.Add(storage.Id, new StorageSpaceInfo(response.storage.freespace, response.storage.totalspace, response.storage.lastconnectedtimestamp, response.storage.isconnected));
                    return;
                }

                if (response.storage.lastconnectedtimestamp > _storageSpaceDictionary[storage.Id].LastConnectedTimestamp)
                    _storageSpaceDictionary[storage.Id] = new StorageSpaceInfo(response.storage.freespace, response.storage.totalspace, response.storage.lastconnectedtimestamp, response.storage.isconnected);
            }
        }

        /// <summary>
        /// Matches only when name, path (against FullPath), username, password and kind all agree.
        /// For username and password, null and empty count as equal, so a null on the server
        /// matches an empty string in the controller. Kinds are compared as integers, so the two
        /// enums must use the same numbering.
        /// </summary>
        private bool DoesStorageInServerMatchStorageInController(SystemInfoSOAP.Storage serverStorage, IStorage controllerStorage)
        {
            if (serverStorage.name == controllerStorage.Name && serverStorage.path == controllerStorage.FullPath)
                if (serverStorage.username == controllerStorage.Username || (string.IsNullOrEmpty(serverStorage.username) && string.IsNullOrEmpty(controllerStorage.Username)))
                    if (serverStorage.password == controllerStorage.Password || (string.IsNullOrEmpty(serverStorage.password) && string.IsNullOrEmpty(controllerStorage.Password)))
                        return (int)serverStorage.storagekind == (int)controllerStorage.StorageType;

            return false;
        }

        /// <summary>
        /// Sends an update to one server only. Unmonitored storages return without a call, and
        /// failures are logged as warnings rather than errors.
        /// </summary>
        private void UpdateStorageOnServer(IStorage storage, IServer server)
        {
            var request = SystemInfoHelper.CreateUpdateStorageRequest(storage);
            if (!storage.IsMonitored)
                return;

            try
            {
                using (var client = SystemInfoHelper.CreateSystemInfoSoapClient(server))
                {
                    var response = client.UpdateStorage(request);
                    if (!SystemInfoHelper.IsBaseResponseOk(response.@base))
                    {
                        Logger.Warn("Error while trying to update storage on server:\n\n" + response.@base.message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Error while trying to update storage on server:\n\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// A snapshot of one storage's space as last reported. The cache replaces the whole object
    /// rather than changing it, so a reader holding one gets values from a single report.
    /// </summary>
    public class StorageSpaceInfo
    {
        public long FreeSpace { get; private set; }
        public long TotalSpace { get; private set; }
        public long LastConnectedTimestamp { get; private set; }
        public bool IsConnected { get; }

        public StorageSpaceInfo(long freeSpace, long totalSpace, long lastConnectedTimestamp, bool isConnected)
        {
            FreeSpace = freeSpace;
            TotalSpace = totalSpace;
            LastConnectedTimestamp = lastConnectedTimestamp;
            IsConnected = isConnected;
        }
    }
}
