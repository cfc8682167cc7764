using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ElreRia.LoopRecorderSOAP
{
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationConfigurationResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SimpleResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationRecordAgainResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipInfoResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipInfoResponse2
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ClipState state;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ClipError clipErrorCode;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipErrorMsg;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfo initialFrame;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong processedFrames;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public long distanceToHead;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public double processingSpeed;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong unixtimestamp;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string[] warnings;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint filescount;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Timecode configuredduration;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool clipsdetailsavailable;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string cameraClipName;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipDetailsResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipDetails;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipListResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string[] clipIds;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipListPageResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string[] clipIds;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint totalPages;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationParseNameTimeValuesResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string parsedString;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RecorderLastFrameResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RecorderInfoResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public nsCoreState state;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string[] errors;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RecorderInfoExtResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public nsCoreState state;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string[] errors;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfo lastFrame;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string frameRate;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool demoVersion;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class PauseServiceResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ResumeServiceResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetFrameResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetFrameInfoArrayResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfo[] frames;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetTimecodeBreaksResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetTimecodeBreaksPageResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfoRange[] rangeArray;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint totalPages;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint totalTimecodeBreaks;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetEstimatedRecordedAndTotalFramesResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong estimatedRecordedFrames;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong estimatedTotalFrames;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetTimecodeBreaksForFrameResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfoRange timecodeBreak;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetClosestTimecodeBreakForTimecodeResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public FrameInfoRange timecodeBreak;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class CheckFramesBoundaryResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetEstimatedTotalFramesResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetLogHistoryPageResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public LogInfoData[] logInfoDataArray;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint totalPages;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetCameraInfoResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CameraInfo[] cameraInfoDataArray;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint totalPages;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetNextCameraInfoResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Response @base;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CameraInfo cameraInfo;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetNameResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SdiSettingsResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool sdiAvailable;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool sdiEnabled;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public int[] unavailableOutputs;

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("item", typeof(int[]), Form = XmlSchemaForm.Unqualified, NestingLevel = 0)]
        [XmlArrayItem("item", typeof(int), Form = XmlSchemaForm.Unqualified, NestingLevel = 1)]
        public int[][] audioMappingInfo;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint videoChannelIndex;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannelIndex;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioTracksNum;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetVersionInfoResponse
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ValidateProfileResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string validationId;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class CheckProfileValidationResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool finished;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string validationMessage;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ConfigChangedResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool changed;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint timestamp;
    }
}
