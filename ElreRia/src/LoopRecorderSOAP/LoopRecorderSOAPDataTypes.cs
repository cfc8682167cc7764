using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ElreRia.LoopRecorderSOAP
{
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class Response
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ResponseCode code;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string message;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class Timecode
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool dropFrame;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public long frameCount;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint frameRate;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool valid;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string text;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class FrameInfo
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong position;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Timecode timecode;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong timestamp;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CameraState cameraState;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class FrameInfoRange
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfo @in;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfo @out;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class LogInfoData
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong timestamp;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public LogLevel level;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CoreInfoSources source;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string message;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class CameraInfo
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipName;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfo startFrame;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Timecode duration;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ClipState recState;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class AudioMappingOptions
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool clearAllChannelsFirst;
    }

    [XmlInclude(typeof(CriteriaForceStop))]
    [XmlInclude(typeof(CriteriaFrame))]
    [XmlInclude(typeof(CriteriaFrameAbsolute))]
    [XmlInclude(typeof(CriteriaFrameRelative))]
    [XmlInclude(typeof(CriteriaTimecodeRelative))]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public abstract partial class Criteria
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class CriteriaForceStop : Criteria
    {
    }

    [XmlInclude(typeof(CriteriaFrameAbsolute))]
    [XmlInclude(typeof(CriteriaFrameRelative))]
    [XmlInclude(typeof(CriteriaTimecodeRelative))]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public abstract partial class CriteriaFrame : Criteria
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong frame;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class CriteriaFrameAbsolute : CriteriaFrame
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class CriteriaFrameRelative : CriteriaFrame
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public partial class CriteriaTimecodeRelative : CriteriaFrame
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public enum ClipError
    {
        ClipErrorNoError,
    }
}
