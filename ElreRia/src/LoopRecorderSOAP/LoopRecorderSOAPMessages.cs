using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace ElreRia.LoopRecorderSOAP
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationConfigurationRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationConfiguration ClipCreationConfiguration;

        public ClipCreationConfigurationRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationConfigurationResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationConfigurationResponse ClipCreationConfigurationResponse;

        public ClipCreationConfigurationResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationConfigurationWithNamePatternRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationConfigurationWithNamePattern ClipCreationConfigurationWithNamePattern;

        public ClipCreationConfigurationWithNamePatternRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationStartRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationStart ClipCreationStart;

        public ClipCreationStartRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationStartResponse
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SimpleResponse SimpleResponse;

        public ClipCreationStartResponse()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationStartCameraRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationStartCamera ClipCreationStartCamera;

        public ClipCreationStartCameraRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationRecordAgainRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationRecordAgain ClipCreationRecordAgain;

        public ClipCreationRecordAgainRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationRecordAgainResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationRecordAgainResponse ClipCreationRecordAgainResponse;

        public ClipCreationRecordAgainResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationRecordAgainWithNamePatternRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationRecordAgainWithNamePattern ClipCreationRecordAgainWithNamePattern;

        public ClipCreationRecordAgainWithNamePatternRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationStopRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationStop ClipCreationStop;

        public ClipCreationStopRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationStopWithSeamlessDelayRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationStopWithSeamlessDelay ClipCreationStopWithSeamlessDelay;

        public ClipCreationStopWithSeamlessDelayRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipInfoRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipInfo ClipCreationClipInfo;

        public ClipCreationClipInfoRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipInfoResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipInfoResponse ClipCreationClipInfoResponse;

        public ClipCreationClipInfoResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipInfo2Request
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipInfo2 ClipCreationClipInfo2;

        public ClipCreationClipInfo2Request()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipInfo2Response
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipInfoResponse2 ClipCreationClipInfoResponse2;

        public ClipCreationClipInfo2Response()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipDetailsRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipDetails ClipCreationClipDetails;

        public ClipCreationClipDetailsRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipDetailsResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipDetailsResponse ClipCreationClipDetailsResponse;

        public ClipCreationClipDetailsResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipListRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipList ClipCreationClipList;

        public ClipCreationClipListRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipListResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipListResponse ClipCreationClipListResponse;

        public ClipCreationClipListResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipListPageRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipListPage ClipCreationClipListPage;

        public ClipCreationClipListPageRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationClipListPageResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationClipListPageResponse ClipCreationClipListPageResponse;

        public ClipCreationClipListPageResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationUpdateNameRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationUpdateName ClipCreationUpdateName;

        public ClipCreationUpdateNameRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationParseNameTimeValuesRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationParseNameTimeValues ClipCreationParseNameTimeValues;

        public ClipCreationParseNameTimeValuesRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ClipCreationParseNameTimeValuesResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ClipCreationParseNameTimeValuesResponse ClipCreationParseNameTimeValuesResponse;

        public ClipCreationParseNameTimeValuesResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RecorderLastFrameRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RecorderLastFrame RecorderLastFrame;

        public RecorderLastFrameRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RecorderLastFrameResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RecorderLastFrameResponse RecorderLastFrameResponse;

        public RecorderLastFrameResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RecorderInfoRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RecorderInfo RecorderInfo;

        public RecorderInfoRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RecorderInfoResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RecorderInfoResponse RecorderInfoResponse;

        public RecorderInfoResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RecorderInfoExtRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RecorderInfoExt RecorderInfoExt;

        public RecorderInfoExtRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RecorderInfoExtResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RecorderInfoExtResponse RecorderInfoExtResponse;

        public RecorderInfoExtResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class PauseServiceRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public PauseService PauseService;

        public PauseServiceRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class PauseServiceResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public PauseServiceResponse PauseServiceResponse;

        public PauseServiceResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ResumeServiceRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ResumeService ResumeService;

        public ResumeServiceRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ResumeServiceResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ResumeServiceResponse ResumeServiceResponse;

        public ResumeServiceResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetFrameInfoForFrameRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetFrameInfoForFrame GetFrameInfoForFrame;

        public GetFrameInfoForFrameRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetFrameInfoForFrameResponse
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetFrameResponse GetFrameResponse;

        public GetFrameInfoForFrameResponse()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetFrameInfoArrayForTimecodeRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetFrameInfoArrayForTimecode GetFrameInfoArrayForTimecode;

        public GetFrameInfoArrayForTimecodeRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetFrameInfoArrayForTimecodeResponse
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetFrameInfoArrayResponse GetFrameInfoArrayResponse;

        public GetFrameInfoArrayForTimecodeResponse()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetTimecodeBreaksRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetTimecodeBreaks GetTimecodeBreaks;

        public GetTimecodeBreaksRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetTimecodeBreaksResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetTimecodeBreaksResponse GetTimecodeBreaksResponse;

        public GetTimecodeBreaksResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetTimecodeBreaksPageRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetTimecodeBreaksPage GetTimecodeBreaksPage;

        public GetTimecodeBreaksPageRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetTimecodeBreaksPageResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetTimecodeBreaksPageResponse GetTimecodeBreaksPageResponse;

        public GetTimecodeBreaksPageResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetEstimatedRecordedAndTotalFramesRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetEstimatedRecordedAndTotalFrames GetEstimatedRecordedAndTotalFrames;

        public GetEstimatedRecordedAndTotalFramesRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetEstimatedRecordedAndTotalFramesResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetEstimatedRecordedAndTotalFramesResponse GetEstimatedRecordedAndTotalFramesResponse;

        public GetEstimatedRecordedAndTotalFramesResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetTimecodeBreakForFrameRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetTimecodeBreakForFrame GetTimecodeBreakForFrame;

        public GetTimecodeBreakForFrameRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetTimecodeBreakForFrameResponse
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetTimecodeBreaksForFrameResponse GetTimecodeBreaksForFrameResponse;

        public GetTimecodeBreakForFrameResponse()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetClosestTimecodeBreakForTimecodeRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetClosestTimecodeBreakForTimecode GetClosestTimecodeBreakForTimecode;

        public GetClosestTimecodeBreakForTimecodeRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetClosestTimecodeBreakForTimecodeResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetClosestTimecodeBreakForTimecodeResponse GetClosestTimecodeBreakForTimecodeResponse;

        public GetClosestTimecodeBreakForTimecodeResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class CheckFramesBoundaryRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public CheckFramesBoundary CheckFramesBoundary;

        public CheckFramesBoundaryRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class CheckFramesBoundaryResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public CheckFramesBoundaryResponse CheckFramesBoundaryResponse;

        public CheckFramesBoundaryResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetEstimatedTotalFramesRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetEstimatedTotalFrames GetEstimatedTotalFrames;

        public GetEstimatedTotalFramesRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetEstimatedTotalFramesResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetEstimatedTotalFramesResponse GetEstimatedTotalFramesResponse;

        public GetEstimatedTotalFramesResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetLogHistoryPageRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetLogHistoryPage GetLogHistoryPage;

        public GetLogHistoryPageRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetLogHistoryPageResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetLogHistoryPageResponse GetLogHistoryPageResponse;

        public GetLogHistoryPageResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class DeleteLogHistoryRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public DeleteLogHistory DeleteLogHistory;

        public DeleteLogHistoryRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetCameraInfoRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetCameraInfo GetCameraInfo;

        public GetCameraInfoRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetCameraInfoResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetCameraInfoResponse GetCameraInfoResponse;

        public GetCameraInfoResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetNextCameraInfoRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetNextCameraInfo GetNextCameraInfo;

        public GetNextCameraInfoRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetNextCameraInfoResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetNextCameraInfoResponse GetNextCameraInfoResponse;

        public GetNextCameraInfoResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetNameRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetName GetName;

        public GetNameRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetNameResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetNameResponse GetNameResponse;

        public GetNameResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class SetNameRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SetName SetName;

        public SetNameRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class SwitchAudioChannelRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SwitchAudioChannel SwitchAudioChannel;

        public SwitchAudioChannelRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class MuteAudioChannelRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public MuteAudioChannel MuteAudioChannel;

        public MuteAudioChannelRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class UnmuteAudioChannelRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public UnmuteAudioChannel UnmuteAudioChannel;

        public UnmuteAudioChannelRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class SelectVideoChannelRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SelectVideoChannel SelectVideoChannel;

        public SelectVideoChannelRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ToggleSdiRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ToggleSdi ToggleSdi;

        public ToggleSdiRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetSdiSettingsRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetSdiSettings GetSdiSettings;

        public GetSdiSettingsRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetSdiSettingsResponse
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SdiSettingsResponse SdiSettingsResponse;

        public GetSdiSettingsResponse()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class SelectAudioTrackForOutputRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SelectAudioTrackForOutput SelectAudioTrackForOutput;

        public SelectAudioTrackForOutputRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class RemoveAudioTrackForOutputRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public RemoveAudioTrackForOutput RemoveAudioTrackForOutput;

        public RemoveAudioTrackForOutputRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class SetAudioMappingRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SetAudioMapping SetAudioMapping;

        public SetAudioMappingRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetVersionInfoRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetVersionInfo GetVersionInfo;

        public GetVersionInfoRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class GetVersionInfoResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public GetVersionInfoResponse GetVersionInfoResponse;

        public GetVersionInfoResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ValidateProfileRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ValidateProfile ValidateProfile;

        public ValidateProfileRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ValidateProfileResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ValidateProfileResponse ValidateProfileResponse;

        public ValidateProfileResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class CheckProfileValidationRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public CheckProfileValidation CheckProfileValidation;

        public CheckProfileValidationRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class CheckProfileValidationResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public CheckProfileValidationResponse CheckProfileValidationResponse;

        public CheckProfileValidationResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ConfigChangedRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ConfigChanged ConfigChanged;

        public ConfigChangedRequest()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class ConfigChangedResponse1
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public ConfigChangedResponse ConfigChangedResponse;

        public ConfigChangedResponse1()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class SetClipWarningMessageRequest
    {
        [MessageBodyMember(Namespace = "urn:looprecordersoap", Order = 0)]
        public SetClipWarningMessage SetClipWarningMessage;

        public SetClipWarningMessageRequest()
        {
        }
    }
}
