using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ElreRia.LoopRecorderSOAP
{
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationConfiguration
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationConfigurationWithNamePattern
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string configXML;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipNamePattern;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipName;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationStart
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Criteria startCriteria;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Criteria stopCriteria;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationStartCamera
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string cameraClipName;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationRecordAgain
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationRecordAgainWithNamePattern
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipName;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipNamePattern;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationStop
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Criteria stopCriteria;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationStopWithSeamlessDelay
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Criteria stopCriteria;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string seamlessClip;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public int seamlessOverlapInSeconds;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipInfo
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipInfo2
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipDetails
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipList
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ClipState[] states;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationClipListPage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ClipState[] states;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageSize;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationUpdateName
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ClipCreationParseNameTimeValues
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string stringToParse;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RecorderLastFrame
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RecorderInfo
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RecorderInfoExt
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class PauseService
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ResumeService
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetFrameInfoForFrame
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetFrameInfoArrayForTimecode
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Timecode frame;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetTimecodeBreaks
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetTimecodeBreaksPage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageSize;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetEstimatedRecordedAndTotalFrames
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetTimecodeBreakForFrame
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ulong frame;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetClosestTimecodeBreakForTimecode
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Timecode timecode;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class CheckFramesBoundary
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetEstimatedTotalFrames
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetLogHistoryPage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public LogLevel[] levels;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageSize;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class DeleteLogHistory
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetCameraInfo
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageId;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint pageSize;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetNextCameraInfo
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string currentClipName;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetName
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SetName
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string name;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SwitchAudioChannel
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannel;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class MuteAudioChannel
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannel;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioTrack;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class UnmuteAudioChannel
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannel;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioTrack;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SelectVideoChannel
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint videoChannel;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint multiviewerIndex;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ToggleSdi
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint multiviewerIndex;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetSdiSettings
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint channel;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint multiviewerIndex;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SelectAudioTrackForOutput
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannel;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint outputTrack;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioTrack;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint multiviewerIndex;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class RemoveAudioTrackForOutput
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannel;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint outputTrack;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioTrack;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint multiviewerIndex;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SetAudioMapping
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint audioChannel;

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("item", typeof(int[]), Form = XmlSchemaForm.Unqualified, NestingLevel = 0)]
        [XmlArrayItem("item", typeof(int), Form = XmlSchemaForm.Unqualified, NestingLevel = 1)]
        public int[][] audioMapping;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public AudioMappingOptions options;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint multiviewerIndex;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class GetVersionInfo
    {
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ValidateProfile
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string configXML;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class CheckProfileValidation
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string validationId;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class ConfigChanged
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint timestamp;
    }

    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [XmlType(AnonymousType = true, Namespace = "urn:looprecordersoap")]
    public partial class SetClipWarningMessage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string clipid;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string warningmessage;
    }
}
