/*
 * Builds SOAP clients and request objects for a server's system-info service and wraps its
 * responses into result objects. Storage requests copy fields from an IStorage and stamp the
 * controller's Guid as owner. The mRes Controller is recognised by a fixed name and address pair.
 * Result classes derive IsResultOk from the response's code and message and add storage-specific
 * or source-specific details.
 */
using System;
using System.ServiceModel;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.SystemInfoSOAP;

namespace ElreRia.Utils
{
   public static class SystemInfoHelper
   {
      private const string SystemInfoEndpoint = "SystemInfoSOAP";
      private static readonly string MresControllerServerName = "mRes Controller";
      private static readonly string MresControllerDomain = "localhost";

      /// <summary>
      /// The client uses the endpoint configuration named by SystemInfoEndpoint, with an address
      /// built from the server; sends may take 45 seconds, and opening and closing 10 seconds each.
      /// </summary>
      public static SystemInfoSOAPPortTypeClient CreateSystemInfoSoapClient(IServer server)
      {
         var client = new SystemInfoSOAPPortTypeClient(GetSystemInfoEndpoint(), GetSystemInfoSoapAddress(server));
         client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(45);
         client.Endpoint.Binding.OpenTimeout = TimeSpan.FromSeconds(10);
         client.Endpoint.Binding.CloseTimeout = TimeSpan.FromSeconds(10);
         return client;
      }

      public static AddStorage CreateAddStorageRequest(IStorage storage)
      {
         // The StorageType to StorageKind cast keeps the numeric value, so both enums must list
         // their kinds with matching values.
         return new AddStorage()
         {
            ownerid = AppBootstrapper.ControllerGuid,
            name = storage.Name,
            path = storage.FullPath,
            username = storage.Username,
            password = storage.Password,
            storagekind = (StorageKind)storage.StorageType
         };
      }

      public static TestStorageConnection CreateTestStorageConnectionRequest(string path, string username, string password, StorageType storageType)
      {
         return new TestStorageConnection
         {
            path = path,
            password = password,
            username = username,
            storagekind = (StorageKind)storageType
         };
      }

      public static StorageExist CreateStorageExistRequest(IStorage storage)
      {
         return new StorageExist()
         {
            ownerid = AppBootstrapper.ControllerGuid,
            name = storage.Name,
         };
      }

      public static RemoveStorage CreateRemoveStorageRequest(IStorage storage)
      {
         return new RemoveStorage()
         {
            ownerid = AppBootstrapper.ControllerGuid,
            name = storage.Name
         };
      }

      public static UpdateStorage CreateUpdateStorageRequest(IStorage storage)
      {
         return new UpdateStorage()
         {
            ownerid = AppBootstrapper.ControllerGuid,
            name = storage.Name,
            path = storage.FullPath,
            username = storage.Username,
            password = storage.Password,
            storagekind = (StorageKind)storage.StorageType
         };
      }

      /// <summary>
      /// A response counts as OK only if its code is Ok and its message is null or empty; an Ok
      /// code with any message fails.
      /// </summary>
      public static bool IsBaseResponseOk(Response response)
      {
         return response.code == ResponseCode.ResponseCodeOk && string.IsNullOrEmpty(response.message);
      }

      public static Server CreatemResControllerServer()
      {
         return new Server()
         {
            Name = MresControllerServerName,
            ServerAddress = MresControllerDomain
         };
      }

      /// <summary>
      /// Matches only the exact name and address set by CreatemResControllerServer, both compared
      /// case-sensitively.
      /// </summary>
      public static bool IsMresControllerServerObject(IServer server)
      {
         return server.Name == MresControllerServerName && server.ServerAddress == MresControllerDomain;
      }

      private static string GetSystemInfoEndpoint()
      {
         return SystemInfoEndpoint;
      }

      private static string GetSystemInfoSoapAddress(IServer server)
      {
         // Plain HTTP on fixed port 7999 with path systeminfosoap, using ServerAddress as given.
         return "http://" + server.ServerAddress + ":" + 7999 + "/" + "systeminfosoap";
      }
   }

   public class SystemInfoBaseResult
   {
      public bool IsResultOk { get; protected set; }

      public string ErrorMessage { get; protected set; }

      public SystemInfoBaseResult(Response baseResponse)
      {
         IsResultOk = SystemInfoHelper.IsBaseResponseOk(baseResponse);
         ErrorMessage = baseResponse.message;
      }

      public SystemInfoBaseResult(string errorMessage)
      {
         IsResultOk = false;
         ErrorMessage = errorMessage;
      }
   }

   public class StorageExistResult : SystemInfoBaseResult
   {
      public bool IsConnected { get; private set; }

      public string ConnectionErrorMessage { get; private set; }

      public StorageExistResult(StorageExistResponse storageExistResponse) : base(storageExistResponse.@base)
      {
         // Connected only when the base response is OK and the storage reports a connection.
         IsConnected = IsResultOk && storageExistResponse.storage.isconnected;
         ConnectionErrorMessage = storageExistResponse.storage.connectionerrormessage;
      }

      /// <summary>
      /// Leaves IsConnected false and ConnectionErrorMessage null; only the base result fields are
      /// set.
      /// </summary>
      public StorageExistResult(SimpleResponse response) : base(response.@base)
      {
      }

      /// <summary>
      /// ErrorMessage and ConnectionErrorMessage both carry the same text, and IsResultOk is false.
      /// </summary>
      public StorageExistResult(string errorMessage) : base(errorMessage)
      {
         ConnectionErrorMessage = errorMessage;
      }
   }

   public class TestStorageConnectionResult : SystemInfoBaseResult
   {
      public string SystemInfoServerName { get; }

      public TestStorageConnectionResult(SimpleResponse response, string systemInfoServerName, bool isMresController) : base(response.@base)
      {
         SystemInfoServerName = systemInfoServerName;
         // The source suffix is appended even when the result is OK; with a null message from the
         // controller, ErrorMessage becomes just the suffix, since concatenating null yields the
         // other string.
         if (!isMresController)
         {
            ErrorMessage += " (Message from mRes '" + systemInfoServerName + "')";
         }
         else
         {
            ErrorMessage += " (Message from mRes Controller)";
         }
      }

      public TestStorageConnectionResult(string errorMessage) : base(errorMessage)
      {
      }
   }
}
