using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ElreRia.SystemInfoSOAP
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class SystemInfoSOAPPortTypeClient : ClientBase<SystemInfoSOAPPortType>, SystemInfoSOAPPortType
    {
        public SystemInfoSOAPPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public SystemInfoSOAPPortTypeClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddStorageResponse SystemInfoSOAPPortType.AddStorage(AddStorageRequest request)
        {
            return base.Channel.AddStorage(request);
        }
        
        public SimpleResponse AddStorage(AddStorage AddStorage1)
        {
            AddStorageRequest inValue = new AddStorageRequest();
            inValue.AddStorage = AddStorage1;
            AddStorageResponse retVal = ((SystemInfoSOAPPortType)(this)).AddStorage(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddStorageResponse SystemInfoSOAPPortType.UpdateStorage(UpdateStorageRequest request)
        {
            return base.Channel.UpdateStorage(request);
        }
        
        public SimpleResponse UpdateStorage(UpdateStorage UpdateStorage1)
        {
            UpdateStorageRequest inValue = new UpdateStorageRequest();
            inValue.UpdateStorage = UpdateStorage1;
            AddStorageResponse retVal = ((SystemInfoSOAPPortType)(this)).UpdateStorage(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddStorageResponse SystemInfoSOAPPortType.RemoveStorage(RemoveStorageRequest request)
        {
            return base.Channel.RemoveStorage(request);
        }
        
        public SimpleResponse RemoveStorage(RemoveStorage RemoveStorage1)
        {
            RemoveStorageRequest inValue = new RemoveStorageRequest();
            inValue.RemoveStorage = RemoveStorage1;
            AddStorageResponse retVal = ((SystemInfoSOAPPortType)(this)).RemoveStorage(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddStorageResponse SystemInfoSOAPPortType.TestStorageConnection(TestStorageConnectionRequest request)
        {
            return base.Channel.TestStorageConnection(request);
        }
        
        public SimpleResponse TestStorageConnection(TestStorageConnection TestStorageConnection1)
        {
            TestStorageConnectionRequest inValue = new TestStorageConnectionRequest();
            inValue.TestStorageConnection = TestStorageConnection1;
            AddStorageResponse retVal = ((SystemInfoSOAPPortType)(this)).TestStorageConnection(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        StorageExistResponse1 SystemInfoSOAPPortType.StorageExist(StorageExistRequest request)
        {
            return base.Channel.StorageExist(request);
        }
        
        public StorageExistResponse StorageExist(StorageExist StorageExist1)
        {
            StorageExistRequest inValue = new StorageExistRequest();
            inValue.StorageExist = StorageExist1;
            StorageExistResponse1 retVal = ((SystemInfoSOAPPortType)(this)).StorageExist(inValue);
            return retVal.StorageExistResponse;
        }
    }
}
