using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ElreRia.LoopRecorderSOAP
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "urn:looprecordersoap", ConfigurationName = "LoopRecorderSOAP.LoopRecorderSOAPPortType")]
    public interface LoopRecorderSOAPPortType
    {
        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationConfigurationResponse1 ClipCreationConfiguration(ClipCreationConfigurationRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationConfigurationResponse1> ClipCreationConfigurationAsync(ClipCreationConfigurationRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationConfigurationResponse1 ClipCreationConfigurationWithNamePattern(ClipCreationConfigurationWithNamePatternRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationConfigurationResponse1> ClipCreationConfigurationWithNamePatternAsync(ClipCreationConfigurationWithNamePatternRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse ClipCreationStart(ClipCreationStartRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> ClipCreationStartAsync(ClipCreationStartRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse ClipCreationStartCamera(ClipCreationStartCameraRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> ClipCreationStartCameraAsync(ClipCreationStartCameraRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationRecordAgainResponse1 ClipCreationRecordAgain(ClipCreationRecordAgainRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationRecordAgainResponse1> ClipCreationRecordAgainAsync(ClipCreationRecordAgainRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationRecordAgainResponse1 ClipCreationRecordAgainWithNamePattern(ClipCreationRecordAgainWithNamePatternRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationRecordAgainResponse1> ClipCreationRecordAgainWithNamePatternAsync(ClipCreationRecordAgainWithNamePatternRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse ClipCreationStop(ClipCreationStopRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> ClipCreationStopAsync(ClipCreationStopRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse ClipCreationStopWithSeamlessDelay(ClipCreationStopWithSeamlessDelayRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> ClipCreationStopWithSeamlessDelayAsync(ClipCreationStopWithSeamlessDelayRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationClipInfoResponse1 ClipCreationClipInfo(ClipCreationClipInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationClipInfoResponse1> ClipCreationClipInfoAsync(ClipCreationClipInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationClipInfo2Response ClipCreationClipInfo2(ClipCreationClipInfo2Request request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationClipInfo2Response> ClipCreationClipInfo2Async(ClipCreationClipInfo2Request request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationClipDetailsResponse1 ClipCreationClipDetails(ClipCreationClipDetailsRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationClipDetailsResponse1> ClipCreationClipDetailsAsync(ClipCreationClipDetailsRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationClipListResponse1 ClipCreationClipList(ClipCreationClipListRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationClipListResponse1> ClipCreationClipListAsync(ClipCreationClipListRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationClipListPageResponse1 ClipCreationClipListPage(ClipCreationClipListPageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationClipListPageResponse1> ClipCreationClipListPageAsync(ClipCreationClipListPageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse ClipCreationUpdateName(ClipCreationUpdateNameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> ClipCreationUpdateNameAsync(ClipCreationUpdateNameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationParseNameTimeValuesResponse1 ClipCreationParseNameTimeValues(ClipCreationParseNameTimeValuesRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationParseNameTimeValuesResponse1> ClipCreationParseNameTimeValuesAsync(ClipCreationParseNameTimeValuesRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        RecorderLastFrameResponse1 RecorderLastFrame(RecorderLastFrameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<RecorderLastFrameResponse1> RecorderLastFrameAsync(RecorderLastFrameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        RecorderInfoResponse1 RecorderInfo(RecorderInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<RecorderInfoResponse1> RecorderInfoAsync(RecorderInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        RecorderInfoExtResponse1 RecorderInfoExt(RecorderInfoExtRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<RecorderInfoExtResponse1> RecorderInfoExtAsync(RecorderInfoExtRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        PauseServiceResponse1 PauseService(PauseServiceRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<PauseServiceResponse1> PauseServiceAsync(PauseServiceRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ResumeServiceResponse1 ResumeService(ResumeServiceRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ResumeServiceResponse1> ResumeServiceAsync(ResumeServiceRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetFrameInfoForFrameResponse GetFrameInfoForFrame(GetFrameInfoForFrameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetFrameInfoForFrameResponse> GetFrameInfoForFrameAsync(GetFrameInfoForFrameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetFrameInfoArrayForTimecodeResponse GetFrameInfoArrayForTimecode(GetFrameInfoArrayForTimecodeRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetFrameInfoArrayForTimecodeResponse> GetFrameInfoArrayForTimecodeAsync(GetFrameInfoArrayForTimecodeRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetTimecodeBreaksResponse1 GetTimecodeBreaks(GetTimecodeBreaksRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetTimecodeBreaksResponse1> GetTimecodeBreaksAsync(GetTimecodeBreaksRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetTimecodeBreaksPageResponse1 GetTimecodeBreaksPage(GetTimecodeBreaksPageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetTimecodeBreaksPageResponse1> GetTimecodeBreaksPageAsync(GetTimecodeBreaksPageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetEstimatedRecordedAndTotalFramesResponse1 GetEstimatedRecordedAndTotalFrames(GetEstimatedRecordedAndTotalFramesRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetEstimatedRecordedAndTotalFramesResponse1> GetEstimatedRecordedAndTotalFramesAsync(GetEstimatedRecordedAndTotalFramesRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetTimecodeBreakForFrameResponse GetTimecodeBreakForFrame(GetTimecodeBreakForFrameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetTimecodeBreakForFrameResponse> GetTimecodeBreakForFrameAsync(GetTimecodeBreakForFrameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetClosestTimecodeBreakForTimecodeResponse1 GetClosestTimecodeBreakForTimecode(GetClosestTimecodeBreakForTimecodeRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetClosestTimecodeBreakForTimecodeResponse1> GetClosestTimecodeBreakForTimecodeAsync(GetClosestTimecodeBreakForTimecodeRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        CheckFramesBoundaryResponse1 CheckFramesBoundary(CheckFramesBoundaryRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<CheckFramesBoundaryResponse1> CheckFramesBoundaryAsync(CheckFramesBoundaryRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetEstimatedTotalFramesResponse1 GetEstimatedTotalFrames(GetEstimatedTotalFramesRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetEstimatedTotalFramesResponse1> GetEstimatedTotalFramesAsync(GetEstimatedTotalFramesRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetLogHistoryPageResponse1 GetLogHistoryPage(GetLogHistoryPageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetLogHistoryPageResponse1> GetLogHistoryPageAsync(GetLogHistoryPageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse DeleteLogHistory(DeleteLogHistoryRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> DeleteLogHistoryAsync(DeleteLogHistoryRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetCameraInfoResponse1 GetCameraInfo(GetCameraInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetCameraInfoResponse1> GetCameraInfoAsync(GetCameraInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetNextCameraInfoResponse1 GetNextCameraInfo(GetNextCameraInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetNextCameraInfoResponse1> GetNextCameraInfoAsync(GetNextCameraInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetNameResponse1 GetName(GetNameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetNameResponse1> GetNameAsync(GetNameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse SetName(SetNameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> SetNameAsync(SetNameRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse SwitchAudioChannel(SwitchAudioChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> SwitchAudioChannelAsync(SwitchAudioChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse MuteAudioChannel(MuteAudioChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> MuteAudioChannelAsync(MuteAudioChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse UnmuteAudioChannel(UnmuteAudioChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> UnmuteAudioChannelAsync(UnmuteAudioChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse SelectVideoChannel(SelectVideoChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> SelectVideoChannelAsync(SelectVideoChannelRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse ToggleSdi(ToggleSdiRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> ToggleSdiAsync(ToggleSdiRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetSdiSettingsResponse GetSdiSettings(GetSdiSettingsRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetSdiSettingsResponse> GetSdiSettingsAsync(GetSdiSettingsRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse SelectAudioTrackForOutput(SelectAudioTrackForOutputRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> SelectAudioTrackForOutputAsync(SelectAudioTrackForOutputRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse RemoveAudioTrackForOutput(RemoveAudioTrackForOutputRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> RemoveAudioTrackForOutputAsync(RemoveAudioTrackForOutputRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse SetAudioMapping(SetAudioMappingRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> SetAudioMappingAsync(SetAudioMappingRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetVersionInfoResponse1 GetVersionInfo(GetVersionInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<GetVersionInfoResponse1> GetVersionInfoAsync(GetVersionInfoRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ValidateProfileResponse1 ValidateProfile(ValidateProfileRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ValidateProfileResponse1> ValidateProfileAsync(ValidateProfileRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        CheckProfileValidationResponse1 CheckProfileValidation(CheckProfileValidationRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<CheckProfileValidationResponse1> CheckProfileValidationAsync(CheckProfileValidationRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ConfigChangedResponse1 ConfigChanged(ConfigChangedRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ConfigChangedResponse1> ConfigChangedAsync(ConfigChangedRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ClipCreationStartResponse SetClipWarningMessage(SetClipWarningMessageRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        Task<ClipCreationStartResponse> SetClipWarningMessageAsync(SetClipWarningMessageRequest request);
    }
}
