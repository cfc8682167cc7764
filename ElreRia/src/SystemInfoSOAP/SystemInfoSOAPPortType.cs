using System.CodeDom.Compiler;
using System.ServiceModel;

namespace ElreRia.SystemInfoSOAP
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "urn:systeminfosoap", ConfigurationName = "SystemInfoSOAP.SystemInfoSOAPPortType")]
    public interface SystemInfoSOAPPortType
    {
        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        AddStorageResponse AddStorage(AddStorageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        AddStorageResponse UpdateStorage(UpdateStorageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        AddStorageResponse RemoveStorage(RemoveStorageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        AddStorageResponse TestStorageConnection(TestStorageConnectionRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        StorageExistResponse1 StorageExist(StorageExistRequest request);
    }
}
