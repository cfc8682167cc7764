using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace ElreRia.SystemInfoSOAP
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class AddStorageRequest
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public AddStorage AddStorage;

        public AddStorageRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class AddStorageResponse
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public SimpleResponse SimpleResponse;

        public AddStorageResponse()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class UpdateStorageRequest
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public UpdateStorage UpdateStorage;

        public UpdateStorageRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RemoveStorageRequest
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public RemoveStorage RemoveStorage;

        public RemoveStorageRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class TestStorageConnectionRequest
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public TestStorageConnection TestStorageConnection;

        public TestStorageConnectionRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class StorageExistRequest
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public StorageExist StorageExist;

        public StorageExistRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class StorageExistResponse1
    {
        [MessageBodyMember(Namespace = "urn:systeminfosoap", Order = 0)]
        public StorageExistResponse StorageExistResponse;

        public StorageExistResponse1()
        {
        }
    }
}
