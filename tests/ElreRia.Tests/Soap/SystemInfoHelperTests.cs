/*
 * Tests SystemInfoHelper's building of add and update storage requests, its check of base
 * responses, and StorageExistResult's reading of a reply. Storage refers to the model type, while
 * the generated SOAP types are named in full. A Mono machine id is ensured because the requests
 * carry AppBootstrapper.ControllerGuid as owner.
 */
using ElreRia.Model.Interfaces;
using ElreRia.SystemInfoSOAP;
using ElreRia.Tests.Services;
using ElreRia.Utils;
using Xunit;
using Storage = ElreRia.Model.Storage;

namespace ElreRia.Tests.Soap
{
    public class SystemInfoHelperTests
    {
        public SystemInfoHelperTests()
        {
            // Runs before any request is built, because the owner id is read from the controller's
            // guid.
            MonoMachineGuid.Ensure();
        }

        private static Storage CreateStorage(StorageType storageType)
        {
            return new Storage
            {
                Name = "Archive",
                FullPath = @"\\nas\archive",
                Username = "operator",
                Password = "secret",
                StorageType = storageType
            };
        }

        [Theory]
        [InlineData(StorageType.Generic, StorageKind.StorageKindGeneric)]
        [InlineData(StorageType.Avid, StorageKind.StorageKindAvid)]
        public void AddAndUpdateRequests_CarryTheControllerAsOwnerAndTheStoragesPathCredentialsAndKind(StorageType storageType, StorageKind storageKind)
        {
            var storage = CreateStorage(storageType);

            var add = SystemInfoHelper.CreateAddStorageRequest(storage);
            var update = SystemInfoHelper.CreateUpdateStorageRequest(storage);

            // The owner is the controller itself, and name, path, username and password are copied
            // unchanged from the storage.
            Assert.Equal(new[] { AppBootstrapper.ControllerGuid, "Archive", @"\\nas\archive", "operator", "secret" },
                new[] { add.ownerid, add.name, add.path, add.username, add.password });
            // The model's StorageType maps to the SOAP StorageKind, for example Avid to
            // StorageKindAvid.
            Assert.Equal(storageKind, add.storagekind);
            // The update request carries exactly the same fields as the add request.
            Assert.Equal(new[] { add.ownerid, add.name, add.path, add.username, add.password },
                new[] { update.ownerid, update.name, update.path, update.username, update.password });
            Assert.Equal(storageKind, update.storagekind);
        }

        /// <summary>
        /// An OK code passes only with a null or empty message; a message such as "Path not found"
        /// fails even with OK, and a non-OK code fails with none.
        /// </summary>
        [Theory]
        [InlineData(ResponseCode.ResponseCodeOk, null, true)]
        [InlineData(ResponseCode.ResponseCodeOk, "", true)]
        [InlineData(ResponseCode.ResponseCodeOk, "Path not found", false)]
        [InlineData(ResponseCode.ResponseCodeIOError, null, false)]
        public void IsBaseResponseOk_NeedsTheOkCodeAndNoMessage(ResponseCode code, string message, bool expected)
        {
            Assert.Equal(expected, SystemInfoHelper.IsBaseResponseOk(new Response { code = code, message = message }));
        }

        [Theory]
        [InlineData(ResponseCode.ResponseCodeOk, true, true)]
        [InlineData(ResponseCode.ResponseCodeOk, false, false)]
        [InlineData(ResponseCode.ResponseCodeInvalidParameters, true, false)]
        public void StorageExistResult_IsConnectedOnlyWhenTheReplyIsOkAndTheServerReachesTheStorage(ResponseCode code, bool serverConnected, bool expected)
        {
            // The storage exists in both cases; IsConnected then depends on the reply's code and
            // on isconnected together.
            var response = new StorageExistResponse
            {
                @base = new Response { code = code },
                storageexist = true,
                storage = new ElreRia.SystemInfoSOAP.Storage { isconnected = serverConnected, connectionerrormessage = "Access denied" }
            };

            var result = new StorageExistResult(response);

            Assert.Equal(expected, result.IsConnected);
            // The connection error message passes through whatever the connection state, even when
            // connected.
            Assert.Equal("Access denied", result.ConnectionErrorMessage);
        }
    }
}
