using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System;

namespace ElreRia.LoopRecorderSOAP
{
    [Serializable()]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [XmlType(Namespace = "urn:looprecordersoap")]
    public enum ResponseCode
    {
        ResponseCodeOk,

        ResponseCodeUnknown,

        ResponseCodeUnableToLoadAAFCOAPI,

        ResponseCodeUnableToLoadInputFile,

        ResponseCodeUnableToCreateAAFTemporaryFile,

        ResponseCodeUnableToLoadAAFTemporaryFile,

        ResponseCodeUnableToSaveDataInTemporaryFile,

        ResponseCodeErrorClosingAAF,

        ResponseCodeUnableToCopyAAFToFinalDestination,

        ResponseCodeUnableToLoadMetadataFromFile,

        ResponseCodeInvalidMasterMobCountFoundInFile,

        ResponseCodeTryingToAddMetadataToClosedFile,

        ResponseCodeUpdatingDictionary,

        ResponseCodeAddingDataToFile,

        ResponseCodeSystemResource,

        ResponseCodeInvalidParameters,

        ResponseCodeErrorUpdatingMetadata,

        ResponseCodeTryingToAddSubClipTwice,

        ResponseCodeProductIdNotRegistered,

        [XmlEnum("ResponseCodeIO-Error")]
        ResponseCodeIOError,

        ResponseCodeUnexpectedFileStructure,

        ResponseCodeUnsupportedFormat,

        ResponseCodeNotImplemented,

        ResponseCodeParseError,

        ResponseCodeInvalidState,

        ResponseCodeSignalError,

        ResponseCodeInvalidLicense,
    }

    [Serializable()]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [XmlType(TypeName = "ns-CoreState", Namespace = "urn:looprecordersoap")]
    public enum nsCoreState
    {
        [XmlEnum("CoreState-Unknown")]
        CoreStateUnknown,

        [XmlEnum("CoreState-NotInitialized")]
        CoreStateNotInitialized,

        [XmlEnum("CoreState-Running")]
        CoreStateRunning,

        [XmlEnum("CoreState-Error")]
        CoreStateError,

        [XmlEnum("CoreState-Stopped")]
        CoreStateStopped,

        [XmlEnum("CoreState-UpdateRequested")]
        CoreStateUpdateRequested,

        [XmlEnum("CoreState-Starting")]
        CoreStateStarting,

        [XmlEnum("CoreState-Paused")]
        CoreStatePaused,

        [XmlEnum("CoreState-StoppedWithPause")]
        CoreStateStoppedWithPause,

        [XmlEnum("CoreState-UpdateRequestedWithDatabaseClear")]
        CoreStateUpdateRequestedWithDatabaseClear,

        [XmlEnum("CoreState-WaitingForInput")]
        CoreStateWaitingForInput,
    }

}
