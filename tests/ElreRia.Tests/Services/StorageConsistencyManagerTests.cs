/*
 * Tests StorageConsistencyManager against a fake system-info SOAP service whose replies
 * SystemInfoAnswer builds from each request's text. The test only constructs the manager and then
 * waits, so the manager sends its add, update and remove requests on its own. The test then
 * watches the requests the service records and polls the manager for space figures. Each test
 * ensures a machine id under Mono first. The program settings changed here are shared, hence the
 * collection.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services;
using Xunit;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// The manager talks to the system-info service of each server and of this controller, which
    /// SystemInfoHelper addresses at localhost, port 7999: a fake service answers there.
    /// </summary>
    [Collection(ProgramSettings.Collection)]
    public class StorageConsistencyManagerTests
    {
        /// <summary>
        /// The base element with the OK code, which begins every reply below.
        /// </summary>
        private const string Ok = "<base><code>ResponseCodeOk</code></base>";

        public StorageConsistencyManagerTests()
        {
            // Gives Mono's registry the installation id that the controller's requests depend on.
            MonoMachineGuid.Ensure();
        }

        /// <summary>
        /// The service knows "Changed" under an older path and "Same" as the controller has it.
        /// </summary>
        private static (string, string) SystemInfoAnswer(string request)
        {
            // Any request other than StorageExist, such as AddStorage, UpdateStorage or
            // RemoveStorage, gets a plain OK reply.
            if (!request.Contains("StorageExist"))
                return ("SimpleResponse", Ok);

            // Takes the text of the first name element, allowing attributes on it;
            // "<name>Missing</name>" yields "Missing".
            var name = Regex.Match(request, "<name[^>]*>([^<]*)</name>").Groups[1].Value;
            // "Missing" and "Unmonitored" match neither case, so their storage is null and the
            // reply says the storage does not exist. "Changed" has a different path, and "Same"
            // repeats the controller's fields and adds space figures.
            var storage = name == "Changed" ? @"<name>Changed</name><path>\\nas\old-path</path>"
                : name == "Same" ? @"<name>Same</name><path>\\nas\same</path><username>op</username><password>pw</password>" +
                                   "<freespace>500</freespace><totalspace>2000</totalspace><lastconnectedtimestamp>1700000000</lastconnectedtimestamp><isconnected>true</isconnected>"
                : null;
            // bool.ToString gives "True" or "False", which is lowercased to the XML form "true" or
            // "false"; a storage element follows only when one was found.
            return ("StorageExistResponse", Ok + "<storageexist>" + (storage != null).ToString().ToLowerInvariant() + "</storageexist>" +
                                            (storage == null ? "" : "<storage>" + storage + "</storage>"));
        }

        /// <summary>
        /// Polls every 100 ms, up to 100 times (about ten seconds), until the space info's presence
        /// matches the one asked for. It then returns the current value, and the caller's assertion
        /// catches a timeout.
        /// </summary>
        private static StorageSpaceInfo WaitForSpaceInfo(StorageConsistencyManager manager, Guid storageId, bool present)
        {
            for (var i = 0; i < 100 && (manager.GetStorageSpaceInfo(storageId) != null) != present; i++)
                Thread.Sleep(100);
            return manager.GetStorageSpaceInfo(storageId);
        }

        [Fact]
        public void MonitoredStorages_AreAddedWhereMissing_UpdatedWhereDifferent_AndTheirSpaceKeptWhereTheSame()
        {
            // Written on the program's shared settings object, which the collection keeps other
            // tests from using at the same time.
            ProgramSettings.Default["ValidateCredentialsController"] = true;
            var storages = new FakeStorageRepository();
            var missing = new Storage { Name = "Missing", FullPath = @"\\nas\missing", IsMonitored = true };
            var changed = new Storage { Name = "Changed", FullPath = @"\\nas\new-path", IsMonitored = true };
            var same = new Storage { Name = "Same", FullPath = @"\\nas\same", Username = "op", Password = "pw", IsMonitored = true };
            // IsMonitored is left at its default, and the assertions below expect no request to
            // name this storage.
            var unmonitored = new Storage { Name = "Unmonitored", FullPath = @"\\nas\off" };
            foreach (var storage in new[] { missing, changed, same, unmonitored })
                storages.AddEntity(storage);

            using (var service = new FakeSoapServer(7999, SystemInfoAnswer))
            {
                var manager = new StorageConsistencyManager(new EventAggregator(), new FakeServerRepository(), storages);

                // Asserted non-null, so the test fails if the manager never sends a request
                // containing all of these fragments.
                Assert.NotNull(service.WaitForRequest("AddStorage", ">Missing</name>", @">\\nas\missing</path>"));
                Assert.NotNull(service.WaitForRequest("UpdateStorage", ">Changed</name>", @">\\nas\new-path</path>"));
                var spaceInfo = WaitForSpaceInfo(manager, same.Id, true);
                // The values come from the "Same" reply: freespace 500, totalspace 2000,
                // lastconnectedtimestamp 1700000000 and isconnected true, parsed as longs and a
                // bool.
                Assert.Equal(new object[] { 500L, 2000L, 1700000000L, true },
                    new object[] { spaceInfo.FreeSpace, spaceInfo.TotalSpace, spaceInfo.LastConnectedTimestamp, spaceInfo.IsConnected });
                // Only the storage whose reply matched has space figures; "Changed" needed an
                // update instead.
                Assert.Null(manager.GetStorageSpaceInfo(changed.Id));
                // No request names "Unmonitored", and "Same" is never added or updated, only
                // checked.
                Assert.DoesNotContain(service.Requests, r => r.Contains(">Unmonitored</name>") ||
                    (r.Contains(">Same</name>") && (r.Contains("AddStorage") || r.Contains("UpdateStorage"))));

                // A storage no longer monitored leaves the space figures, and stopping it removes
                // it from the services.
                same.IsMonitored = false;
                // Waits for the figures to disappear once the storage stops being monitored.
                Assert.Null(WaitForSpaceInfo(manager, same.Id, false));
                manager.StopMonitoringStorage(same);
                Assert.NotNull(service.WaitForRequest("RemoveStorage", ">Same</name>"));
            }
            // The manager checks the storages for as long as the program runs.
            storages.DeleteAllEntities();
        }

        [Fact]
        public void ServerCanConnectToStorage_ForAStorageNotMonitored_AsksNoService()
        {
            // The storage's IsMonitored keeps its default, so the manager answers before any
            // service is asked.
            var result = new StorageConsistencyManager(new EventAggregator(), new FakeServerRepository(), new FakeStorageRepository())
                .ServerCanConnectToStorage(new Server { Name = "Recorder A", ServerAddress = "recorder-a" }, new Storage { Name = "Off" });

            Assert.False(result.IsResultOk);
            // The refusal comes back as a result carrying this message, not as an exception.
            Assert.Equal("Storage is not being monitored", result.ErrorMessage);
        }
    }
}
