using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ElreRia.SystemInfoSOAP
{
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:systeminfosoap")]
    public partial class Response
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ResponseCode code;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string message;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:systeminfosoap")]
    public partial class Storage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string path;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string username;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string password;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public StorageKind storagekind;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public long freespace;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public long totalspace;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public long lastconnectedtimestamp;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool isconnected;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string connectionerrormessage;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class AddStorage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ownerid;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string path;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string username;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string password;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public StorageKind storagekind;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class UpdateStorage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ownerid;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string path;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string username;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string password;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public StorageKind storagekind;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class RemoveStorage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ownerid;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class TestStorageConnection
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string path;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string username;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string password;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public StorageKind storagekind;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class StorageExist
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ownerid;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class SimpleResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:systeminfosoap")]
    public partial class StorageExistResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool storageexist;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Storage storage;
    }
}
