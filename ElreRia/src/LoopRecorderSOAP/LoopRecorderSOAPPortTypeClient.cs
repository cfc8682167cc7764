using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using ElreRia.LoopRecorderSOAP;

namespace ElreRia.LoopRecorderSOAP
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class LoopRecorderSOAPPortTypeClient : ClientBase<LoopRecorderSOAPPortType>, LoopRecorderSOAPPortType
    {
        public LoopRecorderSOAPPortTypeClient()
        {
        }

        public LoopRecorderSOAPPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public LoopRecorderSOAPPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public LoopRecorderSOAPPortTypeClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public LoopRecorderSOAPPortTypeClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationConfigurationResponse1 LoopRecorderSOAPPortType.ClipCreationConfiguration(ClipCreationConfigurationRequest request)
        {
            return base.Channel.ClipCreationConfiguration(request);
        }
        
        public ClipCreationConfigurationResponse ClipCreationConfiguration(ClipCreationConfiguration ClipCreationConfiguration1)
        {
            ClipCreationConfigurationRequest inValue = new ClipCreationConfigurationRequest();
            inValue.ClipCreationConfiguration = ClipCreationConfiguration1;
            ClipCreationConfigurationResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationConfiguration(inValue);
            return retVal.ClipCreationConfigurationResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationConfigurationResponse1> LoopRecorderSOAPPortType.ClipCreationConfigurationAsync(ClipCreationConfigurationRequest request)
        {
            return base.Channel.ClipCreationConfigurationAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationConfigurationResponse1> ClipCreationConfigurationAsync(ClipCreationConfiguration ClipCreationConfiguration)
        {
            ClipCreationConfigurationRequest inValue = new ClipCreationConfigurationRequest();
            inValue.ClipCreationConfiguration = ClipCreationConfiguration;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationConfigurationAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationConfigurationResponse1 LoopRecorderSOAPPortType.ClipCreationConfigurationWithNamePattern(ClipCreationConfigurationWithNamePatternRequest request)
        {
            return base.Channel.ClipCreationConfigurationWithNamePattern(request);
        }
        
        public ClipCreationConfigurationResponse ClipCreationConfigurationWithNamePattern(ClipCreationConfigurationWithNamePattern ClipCreationConfigurationWithNamePattern1)
        {
            ClipCreationConfigurationWithNamePatternRequest inValue = new ClipCreationConfigurationWithNamePatternRequest();
            inValue.ClipCreationConfigurationWithNamePattern = ClipCreationConfigurationWithNamePattern1;
            ClipCreationConfigurationResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationConfigurationWithNamePattern(inValue);
            return retVal.ClipCreationConfigurationResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationConfigurationResponse1> LoopRecorderSOAPPortType.ClipCreationConfigurationWithNamePatternAsync(ClipCreationConfigurationWithNamePatternRequest request)
        {
            return base.Channel.ClipCreationConfigurationWithNamePatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationConfigurationResponse1> ClipCreationConfigurationWithNamePatternAsync(ClipCreationConfigurationWithNamePattern ClipCreationConfigurationWithNamePattern)
        {
            ClipCreationConfigurationWithNamePatternRequest inValue = new ClipCreationConfigurationWithNamePatternRequest();
            inValue.ClipCreationConfigurationWithNamePattern = ClipCreationConfigurationWithNamePattern;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationConfigurationWithNamePatternAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.ClipCreationStart(ClipCreationStartRequest request)
        {
            return base.Channel.ClipCreationStart(request);
        }
        
        public SimpleResponse ClipCreationStart(ClipCreationStart ClipCreationStart1)
        {
            ClipCreationStartRequest inValue = new ClipCreationStartRequest();
            inValue.ClipCreationStart = ClipCreationStart1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationStart(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.ClipCreationStartAsync(ClipCreationStartRequest request)
        {
            return base.Channel.ClipCreationStartAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> ClipCreationStartAsync(ClipCreationStart ClipCreationStart)
        {
            ClipCreationStartRequest inValue = new ClipCreationStartRequest();
            inValue.ClipCreationStart = ClipCreationStart;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationStartAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.ClipCreationStartCamera(ClipCreationStartCameraRequest request)
        {
            return base.Channel.ClipCreationStartCamera(request);
        }
        
        public SimpleResponse ClipCreationStartCamera(ClipCreationStartCamera ClipCreationStartCamera1)
        {
            ClipCreationStartCameraRequest inValue = new ClipCreationStartCameraRequest();
            inValue.ClipCreationStartCamera = ClipCreationStartCamera1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationStartCamera(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.ClipCreationStartCameraAsync(ClipCreationStartCameraRequest request)
        {
            return base.Channel.ClipCreationStartCameraAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> ClipCreationStartCameraAsync(ClipCreationStartCamera ClipCreationStartCamera)
        {
            ClipCreationStartCameraRequest inValue = new ClipCreationStartCameraRequest();
            inValue.ClipCreationStartCamera = ClipCreationStartCamera;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationStartCameraAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationRecordAgainResponse1 LoopRecorderSOAPPortType.ClipCreationRecordAgain(ClipCreationRecordAgainRequest request)
        {
            return base.Channel.ClipCreationRecordAgain(request);
        }
        
        public ClipCreationRecordAgainResponse ClipCreationRecordAgain(ClipCreationRecordAgain ClipCreationRecordAgain1)
        {
            ClipCreationRecordAgainRequest inValue = new ClipCreationRecordAgainRequest();
            inValue.ClipCreationRecordAgain = ClipCreationRecordAgain1;
            ClipCreationRecordAgainResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationRecordAgain(inValue);
            return retVal.ClipCreationRecordAgainResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationRecordAgainResponse1> LoopRecorderSOAPPortType.ClipCreationRecordAgainAsync(ClipCreationRecordAgainRequest request)
        {
            return base.Channel.ClipCreationRecordAgainAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationRecordAgainResponse1> ClipCreationRecordAgainAsync(ClipCreationRecordAgain ClipCreationRecordAgain)
        {
            ClipCreationRecordAgainRequest inValue = new ClipCreationRecordAgainRequest();
            inValue.ClipCreationRecordAgain = ClipCreationRecordAgain;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationRecordAgainAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationRecordAgainResponse1 LoopRecorderSOAPPortType.ClipCreationRecordAgainWithNamePattern(ClipCreationRecordAgainWithNamePatternRequest request)
        {
            return base.Channel.ClipCreationRecordAgainWithNamePattern(request);
        }
        
        public ClipCreationRecordAgainResponse ClipCreationRecordAgainWithNamePattern(ClipCreationRecordAgainWithNamePattern ClipCreationRecordAgainWithNamePattern1)
        {
            ClipCreationRecordAgainWithNamePatternRequest inValue = new ClipCreationRecordAgainWithNamePatternRequest();
            inValue.ClipCreationRecordAgainWithNamePattern = ClipCreationRecordAgainWithNamePattern1;
            ClipCreationRecordAgainResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationRecordAgainWithNamePattern(inValue);
            return retVal.ClipCreationRecordAgainResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationRecordAgainResponse1> LoopRecorderSOAPPortType.ClipCreationRecordAgainWithNamePatternAsync(ClipCreationRecordAgainWithNamePatternRequest request)
        {
            return base.Channel.ClipCreationRecordAgainWithNamePatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationRecordAgainResponse1> ClipCreationRecordAgainWithNamePatternAsync(ClipCreationRecordAgainWithNamePattern ClipCreationRecordAgainWithNamePattern)
        {
            ClipCreationRecordAgainWithNamePatternRequest inValue = new ClipCreationRecordAgainWithNamePatternRequest();
            inValue.ClipCreationRecordAgainWithNamePattern = ClipCreationRecordAgainWithNamePattern;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationRecordAgainWithNamePatternAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.ClipCreationStop(ClipCreationStopRequest request)
        {
            return base.Channel.ClipCreationStop(request);
        }
        
        public SimpleResponse ClipCreationStop(ClipCreationStop ClipCreationStop1)
        {
            ClipCreationStopRequest inValue = new ClipCreationStopRequest();
            inValue.ClipCreationStop = ClipCreationStop1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationStop(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.ClipCreationStopAsync(ClipCreationStopRequest request)
        {
            return base.Channel.ClipCreationStopAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> ClipCreationStopAsync(ClipCreationStop ClipCreationStop)
        {
            ClipCreationStopRequest inValue = new ClipCreationStopRequest();
            inValue.ClipCreationStop = ClipCreationStop;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationStopAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.ClipCreationStopWithSeamlessDelay(ClipCreationStopWithSeamlessDelayRequest request)
        {
            return base.Channel.ClipCreationStopWithSeamlessDelay(request);
        }
        
        public SimpleResponse ClipCreationStopWithSeamlessDelay(ClipCreationStopWithSeamlessDelay ClipCreationStopWithSeamlessDelay1)
        {
            ClipCreationStopWithSeamlessDelayRequest inValue = new ClipCreationStopWithSeamlessDelayRequest();
            inValue.ClipCreationStopWithSeamlessDelay = ClipCreationStopWithSeamlessDelay1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationStopWithSeamlessDelay(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.ClipCreationStopWithSeamlessDelayAsync(ClipCreationStopWithSeamlessDelayRequest request)
        {
            return base.Channel.ClipCreationStopWithSeamlessDelayAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> ClipCreationStopWithSeamlessDelayAsync(ClipCreationStopWithSeamlessDelay ClipCreationStopWithSeamlessDelay)
        {
            ClipCreationStopWithSeamlessDelayRequest inValue = new ClipCreationStopWithSeamlessDelayRequest();
            inValue.ClipCreationStopWithSeamlessDelay = ClipCreationStopWithSeamlessDelay;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationStopWithSeamlessDelayAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationClipInfoResponse1 LoopRecorderSOAPPortType.ClipCreationClipInfo(ClipCreationClipInfoRequest request)
        {
            return base.Channel.ClipCreationClipInfo(request);
        }
        
        public ClipCreationClipInfoResponse ClipCreationClipInfo(ClipCreationClipInfo ClipCreationClipInfo1)
        {
            ClipCreationClipInfoRequest inValue = new ClipCreationClipInfoRequest();
            inValue.ClipCreationClipInfo = ClipCreationClipInfo1;
            ClipCreationClipInfoResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationClipInfo(inValue);
            return retVal.ClipCreationClipInfoResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationClipInfoResponse1> LoopRecorderSOAPPortType.ClipCreationClipInfoAsync(ClipCreationClipInfoRequest request)
        {
            return base.Channel.ClipCreationClipInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationClipInfoResponse1> ClipCreationClipInfoAsync(ClipCreationClipInfo ClipCreationClipInfo)
        {
            ClipCreationClipInfoRequest inValue = new ClipCreationClipInfoRequest();
            inValue.ClipCreationClipInfo = ClipCreationClipInfo;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationClipInfoAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationClipInfo2Response LoopRecorderSOAPPortType.ClipCreationClipInfo2(ClipCreationClipInfo2Request request)
        {
            return base.Channel.ClipCreationClipInfo2(request);
        }
        
        public ClipCreationClipInfoResponse2 ClipCreationClipInfo2(ClipCreationClipInfo2 ClipCreationClipInfo21)
        {
            ClipCreationClipInfo2Request inValue = new ClipCreationClipInfo2Request();
            inValue.ClipCreationClipInfo2 = ClipCreationClipInfo21;
            ClipCreationClipInfo2Response retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationClipInfo2(inValue);
            return retVal.ClipCreationClipInfoResponse2;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationClipInfo2Response> LoopRecorderSOAPPortType.ClipCreationClipInfo2Async(ClipCreationClipInfo2Request request)
        {
            return base.Channel.ClipCreationClipInfo2Async(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationClipInfo2Response> ClipCreationClipInfo2Async(ClipCreationClipInfo2 ClipCreationClipInfo2)
        {
            ClipCreationClipInfo2Request inValue = new ClipCreationClipInfo2Request();
            inValue.ClipCreationClipInfo2 = ClipCreationClipInfo2;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationClipInfo2Async(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationClipDetailsResponse1 LoopRecorderSOAPPortType.ClipCreationClipDetails(ClipCreationClipDetailsRequest request)
        {
            return base.Channel.ClipCreationClipDetails(request);
        }
        
        public ClipCreationClipDetailsResponse ClipCreationClipDetails(ClipCreationClipDetails ClipCreationClipDetails1)
        {
            ClipCreationClipDetailsRequest inValue = new ClipCreationClipDetailsRequest();
            inValue.ClipCreationClipDetails = ClipCreationClipDetails1;
            ClipCreationClipDetailsResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationClipDetails(inValue);
            return retVal.ClipCreationClipDetailsResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationClipDetailsResponse1> LoopRecorderSOAPPortType.ClipCreationClipDetailsAsync(ClipCreationClipDetailsRequest request)
        {
            return base.Channel.ClipCreationClipDetailsAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationClipDetailsResponse1> ClipCreationClipDetailsAsync(ClipCreationClipDetails ClipCreationClipDetails)
        {
            ClipCreationClipDetailsRequest inValue = new ClipCreationClipDetailsRequest();
            inValue.ClipCreationClipDetails = ClipCreationClipDetails;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationClipDetailsAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationClipListResponse1 LoopRecorderSOAPPortType.ClipCreationClipList(ClipCreationClipListRequest request)
        {
            return base.Channel.ClipCreationClipList(request);
        }
        
        public ClipCreationClipListResponse ClipCreationClipList(ClipCreationClipList ClipCreationClipList1)
        {
            ClipCreationClipListRequest inValue = new ClipCreationClipListRequest();
            inValue.ClipCreationClipList = ClipCreationClipList1;
            ClipCreationClipListResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationClipList(inValue);
            return retVal.ClipCreationClipListResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationClipListResponse1> LoopRecorderSOAPPortType.ClipCreationClipListAsync(ClipCreationClipListRequest request)
        {
            return base.Channel.ClipCreationClipListAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationClipListResponse1> ClipCreationClipListAsync(ClipCreationClipList ClipCreationClipList)
        {
            ClipCreationClipListRequest inValue = new ClipCreationClipListRequest();
            inValue.ClipCreationClipList = ClipCreationClipList;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationClipListAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationClipListPageResponse1 LoopRecorderSOAPPortType.ClipCreationClipListPage(ClipCreationClipListPageRequest request)
        {
            return base.Channel.ClipCreationClipListPage(request);
        }
        
        public ClipCreationClipListPageResponse ClipCreationClipListPage(ClipCreationClipListPage ClipCreationClipListPage1)
        {
            ClipCreationClipListPageRequest inValue = new ClipCreationClipListPageRequest();
            inValue.ClipCreationClipListPage = ClipCreationClipListPage1;
            ClipCreationClipListPageResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationClipListPage(inValue);
            return retVal.ClipCreationClipListPageResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationClipListPageResponse1> LoopRecorderSOAPPortType.ClipCreationClipListPageAsync(ClipCreationClipListPageRequest request)
        {
            return base.Channel.ClipCreationClipListPageAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationClipListPageResponse1> ClipCreationClipListPageAsync(ClipCreationClipListPage ClipCreationClipListPage)
        {
            ClipCreationClipListPageRequest inValue = new ClipCreationClipListPageRequest();
            inValue.ClipCreationClipListPage = ClipCreationClipListPage;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationClipListPageAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.ClipCreationUpdateName(ClipCreationUpdateNameRequest request)
        {
            return base.Channel.ClipCreationUpdateName(request);
        }
        
        public SimpleResponse ClipCreationUpdateName(ClipCreationUpdateName ClipCreationUpdateName1)
        {
            ClipCreationUpdateNameRequest inValue = new ClipCreationUpdateNameRequest();
            inValue.ClipCreationUpdateName = ClipCreationUpdateName1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationUpdateName(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.ClipCreationUpdateNameAsync(ClipCreationUpdateNameRequest request)
        {
            return base.Channel.ClipCreationUpdateNameAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> ClipCreationUpdateNameAsync(ClipCreationUpdateName ClipCreationUpdateName)
        {
            ClipCreationUpdateNameRequest inValue = new ClipCreationUpdateNameRequest();
            inValue.ClipCreationUpdateName = ClipCreationUpdateName;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationUpdateNameAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationParseNameTimeValuesResponse1 LoopRecorderSOAPPortType.ClipCreationParseNameTimeValues(ClipCreationParseNameTimeValuesRequest request)
        {
            return base.Channel.ClipCreationParseNameTimeValues(request);
        }
        
        public ClipCreationParseNameTimeValuesResponse ClipCreationParseNameTimeValues(ClipCreationParseNameTimeValues ClipCreationParseNameTimeValues1)
        {
            ClipCreationParseNameTimeValuesRequest inValue = new ClipCreationParseNameTimeValuesRequest();
            inValue.ClipCreationParseNameTimeValues = ClipCreationParseNameTimeValues1;
            ClipCreationParseNameTimeValuesResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ClipCreationParseNameTimeValues(inValue);
            return retVal.ClipCreationParseNameTimeValuesResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationParseNameTimeValuesResponse1> LoopRecorderSOAPPortType.ClipCreationParseNameTimeValuesAsync(ClipCreationParseNameTimeValuesRequest request)
        {
            return base.Channel.ClipCreationParseNameTimeValuesAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationParseNameTimeValuesResponse1> ClipCreationParseNameTimeValuesAsync(ClipCreationParseNameTimeValues ClipCreationParseNameTimeValues)
        {
            ClipCreationParseNameTimeValuesRequest inValue = new ClipCreationParseNameTimeValuesRequest();
            inValue.ClipCreationParseNameTimeValues = ClipCreationParseNameTimeValues;
            return ((LoopRecorderSOAPPortType)(this)).ClipCreationParseNameTimeValuesAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RecorderLastFrameResponse1 LoopRecorderSOAPPortType.RecorderLastFrame(RecorderLastFrameRequest request)
        {
            return base.Channel.RecorderLastFrame(request);
        }
        
        public RecorderLastFrameResponse RecorderLastFrame(RecorderLastFrame RecorderLastFrame1)
        {
            RecorderLastFrameRequest inValue = new RecorderLastFrameRequest();
            inValue.RecorderLastFrame = RecorderLastFrame1;
            RecorderLastFrameResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).RecorderLastFrame(inValue);
            return retVal.RecorderLastFrameResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecorderLastFrameResponse1> LoopRecorderSOAPPortType.RecorderLastFrameAsync(RecorderLastFrameRequest request)
        {
            return base.Channel.RecorderLastFrameAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecorderLastFrameResponse1> RecorderLastFrameAsync(RecorderLastFrame RecorderLastFrame)
        {
            RecorderLastFrameRequest inValue = new RecorderLastFrameRequest();
            inValue.RecorderLastFrame = RecorderLastFrame;
            return ((LoopRecorderSOAPPortType)(this)).RecorderLastFrameAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RecorderInfoResponse1 LoopRecorderSOAPPortType.RecorderInfo(RecorderInfoRequest request)
        {
            return base.Channel.RecorderInfo(request);
        }
        
        public RecorderInfoResponse RecorderInfo(RecorderInfo RecorderInfo1)
        {
            RecorderInfoRequest inValue = new RecorderInfoRequest();
            inValue.RecorderInfo = RecorderInfo1;
            RecorderInfoResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).RecorderInfo(inValue);
            return retVal.RecorderInfoResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecorderInfoResponse1> LoopRecorderSOAPPortType.RecorderInfoAsync(RecorderInfoRequest request)
        {
            return base.Channel.RecorderInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecorderInfoResponse1> RecorderInfoAsync(RecorderInfo RecorderInfo)
        {
            RecorderInfoRequest inValue = new RecorderInfoRequest();
            inValue.RecorderInfo = RecorderInfo;
            return ((LoopRecorderSOAPPortType)(this)).RecorderInfoAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RecorderInfoExtResponse1 LoopRecorderSOAPPortType.RecorderInfoExt(RecorderInfoExtRequest request)
        {
            return base.Channel.RecorderInfoExt(request);
        }
        
        public RecorderInfoExtResponse RecorderInfoExt(RecorderInfoExt RecorderInfoExt1)
        {
            RecorderInfoExtRequest inValue = new RecorderInfoExtRequest();
            inValue.RecorderInfoExt = RecorderInfoExt1;
            RecorderInfoExtResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).RecorderInfoExt(inValue);
            return retVal.RecorderInfoExtResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecorderInfoExtResponse1> LoopRecorderSOAPPortType.RecorderInfoExtAsync(RecorderInfoExtRequest request)
        {
            return base.Channel.RecorderInfoExtAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecorderInfoExtResponse1> RecorderInfoExtAsync(RecorderInfoExt RecorderInfoExt)
        {
            RecorderInfoExtRequest inValue = new RecorderInfoExtRequest();
            inValue.RecorderInfoExt = RecorderInfoExt;
            return ((LoopRecorderSOAPPortType)(this)).RecorderInfoExtAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        PauseServiceResponse1 LoopRecorderSOAPPortType.PauseService(PauseServiceRequest request)
        {
            return base.Channel.PauseService(request);
        }
        
        public PauseServiceResponse PauseService(PauseService PauseService1)
        {
            PauseServiceRequest inValue = new PauseServiceRequest();
            inValue.PauseService = PauseService1;
            PauseServiceResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).PauseService(inValue);
            return retVal.PauseServiceResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PauseServiceResponse1> LoopRecorderSOAPPortType.PauseServiceAsync(PauseServiceRequest request)
        {
            return base.Channel.PauseServiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<PauseServiceResponse1> PauseServiceAsync(PauseService PauseService)
        {
            PauseServiceRequest inValue = new PauseServiceRequest();
            inValue.PauseService = PauseService;
            return ((LoopRecorderSOAPPortType)(this)).PauseServiceAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ResumeServiceResponse1 LoopRecorderSOAPPortType.ResumeService(ResumeServiceRequest request)
        {
            return base.Channel.ResumeService(request);
        }
        
        public ResumeServiceResponse ResumeService(ResumeService ResumeService1)
        {
            ResumeServiceRequest inValue = new ResumeServiceRequest();
            inValue.ResumeService = ResumeService1;
            ResumeServiceResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ResumeService(inValue);
            return retVal.ResumeServiceResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ResumeServiceResponse1> LoopRecorderSOAPPortType.ResumeServiceAsync(ResumeServiceRequest request)
        {
            return base.Channel.ResumeServiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<ResumeServiceResponse1> ResumeServiceAsync(ResumeService ResumeService)
        {
            ResumeServiceRequest inValue = new ResumeServiceRequest();
            inValue.ResumeService = ResumeService;
            return ((LoopRecorderSOAPPortType)(this)).ResumeServiceAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetFrameInfoForFrameResponse LoopRecorderSOAPPortType.GetFrameInfoForFrame(GetFrameInfoForFrameRequest request)
        {
            return base.Channel.GetFrameInfoForFrame(request);
        }
        
        public GetFrameResponse GetFrameInfoForFrame(GetFrameInfoForFrame GetFrameInfoForFrame1)
        {
            GetFrameInfoForFrameRequest inValue = new GetFrameInfoForFrameRequest();
            inValue.GetFrameInfoForFrame = GetFrameInfoForFrame1;
            GetFrameInfoForFrameResponse retVal = ((LoopRecorderSOAPPortType)(this)).GetFrameInfoForFrame(inValue);
            return retVal.GetFrameResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetFrameInfoForFrameResponse> LoopRecorderSOAPPortType.GetFrameInfoForFrameAsync(GetFrameInfoForFrameRequest request)
        {
            return base.Channel.GetFrameInfoForFrameAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetFrameInfoForFrameResponse> GetFrameInfoForFrameAsync(GetFrameInfoForFrame GetFrameInfoForFrame)
        {
            GetFrameInfoForFrameRequest inValue = new GetFrameInfoForFrameRequest();
            inValue.GetFrameInfoForFrame = GetFrameInfoForFrame;
            return ((LoopRecorderSOAPPortType)(this)).GetFrameInfoForFrameAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetFrameInfoArrayForTimecodeResponse LoopRecorderSOAPPortType.GetFrameInfoArrayForTimecode(GetFrameInfoArrayForTimecodeRequest request)
        {
            return base.Channel.GetFrameInfoArrayForTimecode(request);
        }
        
        public GetFrameInfoArrayResponse GetFrameInfoArrayForTimecode(GetFrameInfoArrayForTimecode GetFrameInfoArrayForTimecode1)
        {
            GetFrameInfoArrayForTimecodeRequest inValue = new GetFrameInfoArrayForTimecodeRequest();
            inValue.GetFrameInfoArrayForTimecode = GetFrameInfoArrayForTimecode1;
            GetFrameInfoArrayForTimecodeResponse retVal = ((LoopRecorderSOAPPortType)(this)).GetFrameInfoArrayForTimecode(inValue);
            return retVal.GetFrameInfoArrayResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetFrameInfoArrayForTimecodeResponse> LoopRecorderSOAPPortType.GetFrameInfoArrayForTimecodeAsync(GetFrameInfoArrayForTimecodeRequest request)
        {
            return base.Channel.GetFrameInfoArrayForTimecodeAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetFrameInfoArrayForTimecodeResponse> GetFrameInfoArrayForTimecodeAsync(GetFrameInfoArrayForTimecode GetFrameInfoArrayForTimecode)
        {
            GetFrameInfoArrayForTimecodeRequest inValue = new GetFrameInfoArrayForTimecodeRequest();
            inValue.GetFrameInfoArrayForTimecode = GetFrameInfoArrayForTimecode;
            return ((LoopRecorderSOAPPortType)(this)).GetFrameInfoArrayForTimecodeAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetTimecodeBreaksResponse1 LoopRecorderSOAPPortType.GetTimecodeBreaks(GetTimecodeBreaksRequest request)
        {
            return base.Channel.GetTimecodeBreaks(request);
        }
        
        public GetTimecodeBreaksResponse GetTimecodeBreaks(GetTimecodeBreaks GetTimecodeBreaks1)
        {
            GetTimecodeBreaksRequest inValue = new GetTimecodeBreaksRequest();
            inValue.GetTimecodeBreaks = GetTimecodeBreaks1;
            GetTimecodeBreaksResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetTimecodeBreaks(inValue);
            return retVal.GetTimecodeBreaksResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTimecodeBreaksResponse1> LoopRecorderSOAPPortType.GetTimecodeBreaksAsync(GetTimecodeBreaksRequest request)
        {
            return base.Channel.GetTimecodeBreaksAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetTimecodeBreaksResponse1> GetTimecodeBreaksAsync(GetTimecodeBreaks GetTimecodeBreaks)
        {
            GetTimecodeBreaksRequest inValue = new GetTimecodeBreaksRequest();
            inValue.GetTimecodeBreaks = GetTimecodeBreaks;
            return ((LoopRecorderSOAPPortType)(this)).GetTimecodeBreaksAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetTimecodeBreaksPageResponse1 LoopRecorderSOAPPortType.GetTimecodeBreaksPage(GetTimecodeBreaksPageRequest request)
        {
            return base.Channel.GetTimecodeBreaksPage(request);
        }
        
        public GetTimecodeBreaksPageResponse GetTimecodeBreaksPage(GetTimecodeBreaksPage GetTimecodeBreaksPage1)
        {
            GetTimecodeBreaksPageRequest inValue = new GetTimecodeBreaksPageRequest();
            inValue.GetTimecodeBreaksPage = GetTimecodeBreaksPage1;
            GetTimecodeBreaksPageResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetTimecodeBreaksPage(inValue);
            return retVal.GetTimecodeBreaksPageResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTimecodeBreaksPageResponse1> LoopRecorderSOAPPortType.GetTimecodeBreaksPageAsync(GetTimecodeBreaksPageRequest request)
        {
            return base.Channel.GetTimecodeBreaksPageAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetTimecodeBreaksPageResponse1> GetTimecodeBreaksPageAsync(GetTimecodeBreaksPage GetTimecodeBreaksPage)
        {
            GetTimecodeBreaksPageRequest inValue = new GetTimecodeBreaksPageRequest();
            inValue.GetTimecodeBreaksPage = GetTimecodeBreaksPage;
            return ((LoopRecorderSOAPPortType)(this)).GetTimecodeBreaksPageAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetEstimatedRecordedAndTotalFramesResponse1 LoopRecorderSOAPPortType.GetEstimatedRecordedAndTotalFrames(GetEstimatedRecordedAndTotalFramesRequest request)
        {
            return base.Channel.GetEstimatedRecordedAndTotalFrames(request);
        }
        
        public GetEstimatedRecordedAndTotalFramesResponse GetEstimatedRecordedAndTotalFrames(GetEstimatedRecordedAndTotalFrames GetEstimatedRecordedAndTotalFrames1)
        {
            GetEstimatedRecordedAndTotalFramesRequest inValue = new GetEstimatedRecordedAndTotalFramesRequest();
            inValue.GetEstimatedRecordedAndTotalFrames = GetEstimatedRecordedAndTotalFrames1;
            GetEstimatedRecordedAndTotalFramesResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetEstimatedRecordedAndTotalFrames(inValue);
            return retVal.GetEstimatedRecordedAndTotalFramesResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEstimatedRecordedAndTotalFramesResponse1> LoopRecorderSOAPPortType.GetEstimatedRecordedAndTotalFramesAsync(GetEstimatedRecordedAndTotalFramesRequest request)
        {
            return base.Channel.GetEstimatedRecordedAndTotalFramesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEstimatedRecordedAndTotalFramesResponse1> GetEstimatedRecordedAndTotalFramesAsync(GetEstimatedRecordedAndTotalFrames GetEstimatedRecordedAndTotalFrames)
        {
            GetEstimatedRecordedAndTotalFramesRequest inValue = new GetEstimatedRecordedAndTotalFramesRequest();
            inValue.GetEstimatedRecordedAndTotalFrames = GetEstimatedRecordedAndTotalFrames;
            return ((LoopRecorderSOAPPortType)(this)).GetEstimatedRecordedAndTotalFramesAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetTimecodeBreakForFrameResponse LoopRecorderSOAPPortType.GetTimecodeBreakForFrame(GetTimecodeBreakForFrameRequest request)
        {
            return base.Channel.GetTimecodeBreakForFrame(request);
        }
        
        public GetTimecodeBreaksForFrameResponse GetTimecodeBreakForFrame(GetTimecodeBreakForFrame GetTimecodeBreakForFrame1)
        {
            GetTimecodeBreakForFrameRequest inValue = new GetTimecodeBreakForFrameRequest();
            inValue.GetTimecodeBreakForFrame = GetTimecodeBreakForFrame1;
            GetTimecodeBreakForFrameResponse retVal = ((LoopRecorderSOAPPortType)(this)).GetTimecodeBreakForFrame(inValue);
            return retVal.GetTimecodeBreaksForFrameResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTimecodeBreakForFrameResponse> LoopRecorderSOAPPortType.GetTimecodeBreakForFrameAsync(GetTimecodeBreakForFrameRequest request)
        {
            return base.Channel.GetTimecodeBreakForFrameAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetTimecodeBreakForFrameResponse> GetTimecodeBreakForFrameAsync(GetTimecodeBreakForFrame GetTimecodeBreakForFrame)
        {
            GetTimecodeBreakForFrameRequest inValue = new GetTimecodeBreakForFrameRequest();
            inValue.GetTimecodeBreakForFrame = GetTimecodeBreakForFrame;
            return ((LoopRecorderSOAPPortType)(this)).GetTimecodeBreakForFrameAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetClosestTimecodeBreakForTimecodeResponse1 LoopRecorderSOAPPortType.GetClosestTimecodeBreakForTimecode(GetClosestTimecodeBreakForTimecodeRequest request)
        {
            return base.Channel.GetClosestTimecodeBreakForTimecode(request);
        }
        
        public GetClosestTimecodeBreakForTimecodeResponse GetClosestTimecodeBreakForTimecode(GetClosestTimecodeBreakForTimecode GetClosestTimecodeBreakForTimecode1)
        {
            GetClosestTimecodeBreakForTimecodeRequest inValue = new GetClosestTimecodeBreakForTimecodeRequest();
            inValue.GetClosestTimecodeBreakForTimecode = GetClosestTimecodeBreakForTimecode1;
            GetClosestTimecodeBreakForTimecodeResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetClosestTimecodeBreakForTimecode(inValue);
            return retVal.GetClosestTimecodeBreakForTimecodeResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetClosestTimecodeBreakForTimecodeResponse1> LoopRecorderSOAPPortType.GetClosestTimecodeBreakForTimecodeAsync(GetClosestTimecodeBreakForTimecodeRequest request)
        {
            return base.Channel.GetClosestTimecodeBreakForTimecodeAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetClosestTimecodeBreakForTimecodeResponse1> GetClosestTimecodeBreakForTimecodeAsync(GetClosestTimecodeBreakForTimecode GetClosestTimecodeBreakForTimecode)
        {
            GetClosestTimecodeBreakForTimecodeRequest inValue = new GetClosestTimecodeBreakForTimecodeRequest();
            inValue.GetClosestTimecodeBreakForTimecode = GetClosestTimecodeBreakForTimecode;
            return ((LoopRecorderSOAPPortType)(this)).GetClosestTimecodeBreakForTimecodeAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        CheckFramesBoundaryResponse1 LoopRecorderSOAPPortType.CheckFramesBoundary(CheckFramesBoundaryRequest request)
        {
            return base.Channel.CheckFramesBoundary(request);
        }
        
        public CheckFramesBoundaryResponse CheckFramesBoundary(CheckFramesBoundary CheckFramesBoundary1)
        {
            CheckFramesBoundaryRequest inValue = new CheckFramesBoundaryRequest();
            inValue.CheckFramesBoundary = CheckFramesBoundary1;
            CheckFramesBoundaryResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).CheckFramesBoundary(inValue);
            return retVal.CheckFramesBoundaryResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckFramesBoundaryResponse1> LoopRecorderSOAPPortType.CheckFramesBoundaryAsync(CheckFramesBoundaryRequest request)
        {
            return base.Channel.CheckFramesBoundaryAsync(request);
        }
        
        public System.Threading.Tasks.Task<CheckFramesBoundaryResponse1> CheckFramesBoundaryAsync(CheckFramesBoundary CheckFramesBoundary)
        {
            CheckFramesBoundaryRequest inValue = new CheckFramesBoundaryRequest();
            inValue.CheckFramesBoundary = CheckFramesBoundary;
            return ((LoopRecorderSOAPPortType)(this)).CheckFramesBoundaryAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetEstimatedTotalFramesResponse1 LoopRecorderSOAPPortType.GetEstimatedTotalFrames(GetEstimatedTotalFramesRequest request)
        {
            return base.Channel.GetEstimatedTotalFrames(request);
        }
        
        public GetEstimatedTotalFramesResponse GetEstimatedTotalFrames(GetEstimatedTotalFrames GetEstimatedTotalFrames1)
        {
            GetEstimatedTotalFramesRequest inValue = new GetEstimatedTotalFramesRequest();
            inValue.GetEstimatedTotalFrames = GetEstimatedTotalFrames1;
            GetEstimatedTotalFramesResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetEstimatedTotalFrames(inValue);
            return retVal.GetEstimatedTotalFramesResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEstimatedTotalFramesResponse1> LoopRecorderSOAPPortType.GetEstimatedTotalFramesAsync(GetEstimatedTotalFramesRequest request)
        {
            return base.Channel.GetEstimatedTotalFramesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEstimatedTotalFramesResponse1> GetEstimatedTotalFramesAsync(GetEstimatedTotalFrames GetEstimatedTotalFrames)
        {
            GetEstimatedTotalFramesRequest inValue = new GetEstimatedTotalFramesRequest();
            inValue.GetEstimatedTotalFrames = GetEstimatedTotalFrames;
            return ((LoopRecorderSOAPPortType)(this)).GetEstimatedTotalFramesAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetLogHistoryPageResponse1 LoopRecorderSOAPPortType.GetLogHistoryPage(GetLogHistoryPageRequest request)
        {
            return base.Channel.GetLogHistoryPage(request);
        }
        
        public GetLogHistoryPageResponse GetLogHistoryPage(GetLogHistoryPage GetLogHistoryPage1)
        {
            GetLogHistoryPageRequest inValue = new GetLogHistoryPageRequest();
            inValue.GetLogHistoryPage = GetLogHistoryPage1;
            GetLogHistoryPageResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetLogHistoryPage(inValue);
            return retVal.GetLogHistoryPageResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLogHistoryPageResponse1> LoopRecorderSOAPPortType.GetLogHistoryPageAsync(GetLogHistoryPageRequest request)
        {
            return base.Channel.GetLogHistoryPageAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetLogHistoryPageResponse1> GetLogHistoryPageAsync(GetLogHistoryPage GetLogHistoryPage)
        {
            GetLogHistoryPageRequest inValue = new GetLogHistoryPageRequest();
            inValue.GetLogHistoryPage = GetLogHistoryPage;
            return ((LoopRecorderSOAPPortType)(this)).GetLogHistoryPageAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.DeleteLogHistory(DeleteLogHistoryRequest request)
        {
            return base.Channel.DeleteLogHistory(request);
        }
        
        public SimpleResponse DeleteLogHistory(DeleteLogHistory DeleteLogHistory1)
        {
            DeleteLogHistoryRequest inValue = new DeleteLogHistoryRequest();
            inValue.DeleteLogHistory = DeleteLogHistory1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).DeleteLogHistory(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.DeleteLogHistoryAsync(DeleteLogHistoryRequest request)
        {
            return base.Channel.DeleteLogHistoryAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> DeleteLogHistoryAsync(DeleteLogHistory DeleteLogHistory)
        {
            DeleteLogHistoryRequest inValue = new DeleteLogHistoryRequest();
            inValue.DeleteLogHistory = DeleteLogHistory;
            return ((LoopRecorderSOAPPortType)(this)).DeleteLogHistoryAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetCameraInfoResponse1 LoopRecorderSOAPPortType.GetCameraInfo(GetCameraInfoRequest request)
        {
            return base.Channel.GetCameraInfo(request);
        }
        
        public GetCameraInfoResponse GetCameraInfo(GetCameraInfo GetCameraInfo1)
        {
            GetCameraInfoRequest inValue = new GetCameraInfoRequest();
            inValue.GetCameraInfo = GetCameraInfo1;
            GetCameraInfoResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetCameraInfo(inValue);
            return retVal.GetCameraInfoResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCameraInfoResponse1> LoopRecorderSOAPPortType.GetCameraInfoAsync(GetCameraInfoRequest request)
        {
            return base.Channel.GetCameraInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCameraInfoResponse1> GetCameraInfoAsync(GetCameraInfo GetCameraInfo)
        {
            GetCameraInfoRequest inValue = new GetCameraInfoRequest();
            inValue.GetCameraInfo = GetCameraInfo;
            return ((LoopRecorderSOAPPortType)(this)).GetCameraInfoAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetNextCameraInfoResponse1 LoopRecorderSOAPPortType.GetNextCameraInfo(GetNextCameraInfoRequest request)
        {
            return base.Channel.GetNextCameraInfo(request);
        }
        
        public GetNextCameraInfoResponse GetNextCameraInfo(GetNextCameraInfo GetNextCameraInfo1)
        {
            GetNextCameraInfoRequest inValue = new GetNextCameraInfoRequest();
            inValue.GetNextCameraInfo = GetNextCameraInfo1;
            GetNextCameraInfoResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetNextCameraInfo(inValue);
            return retVal.GetNextCameraInfoResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetNextCameraInfoResponse1> LoopRecorderSOAPPortType.GetNextCameraInfoAsync(GetNextCameraInfoRequest request)
        {
            return base.Channel.GetNextCameraInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetNextCameraInfoResponse1> GetNextCameraInfoAsync(GetNextCameraInfo GetNextCameraInfo)
        {
            GetNextCameraInfoRequest inValue = new GetNextCameraInfoRequest();
            inValue.GetNextCameraInfo = GetNextCameraInfo;
            return ((LoopRecorderSOAPPortType)(this)).GetNextCameraInfoAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetNameResponse1 LoopRecorderSOAPPortType.GetName(GetNameRequest request)
        {
            return base.Channel.GetName(request);
        }
        
        public GetNameResponse GetName(GetName GetName1)
        {
            GetNameRequest inValue = new GetNameRequest();
            inValue.GetName = GetName1;
            GetNameResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetName(inValue);
            return retVal.GetNameResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetNameResponse1> LoopRecorderSOAPPortType.GetNameAsync(GetNameRequest request)
        {
            return base.Channel.GetNameAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetNameResponse1> GetNameAsync(GetName GetName)
        {
            GetNameRequest inValue = new GetNameRequest();
            inValue.GetName = GetName;
            return ((LoopRecorderSOAPPortType)(this)).GetNameAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.SetName(SetNameRequest request)
        {
            return base.Channel.SetName(request);
        }
        
        public SimpleResponse SetName(SetName SetName1)
        {
            SetNameRequest inValue = new SetNameRequest();
            inValue.SetName = SetName1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).SetName(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.SetNameAsync(SetNameRequest request)
        {
            return base.Channel.SetNameAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> SetNameAsync(SetName SetName)
        {
            SetNameRequest inValue = new SetNameRequest();
            inValue.SetName = SetName;
            return ((LoopRecorderSOAPPortType)(this)).SetNameAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.SwitchAudioChannel(SwitchAudioChannelRequest request)
        {
            return base.Channel.SwitchAudioChannel(request);
        }
        
        public SimpleResponse SwitchAudioChannel(SwitchAudioChannel SwitchAudioChannel1)
        {
            SwitchAudioChannelRequest inValue = new SwitchAudioChannelRequest();
            inValue.SwitchAudioChannel = SwitchAudioChannel1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).SwitchAudioChannel(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.SwitchAudioChannelAsync(SwitchAudioChannelRequest request)
        {
            return base.Channel.SwitchAudioChannelAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> SwitchAudioChannelAsync(SwitchAudioChannel SwitchAudioChannel)
        {
            SwitchAudioChannelRequest inValue = new SwitchAudioChannelRequest();
            inValue.SwitchAudioChannel = SwitchAudioChannel;
            return ((LoopRecorderSOAPPortType)(this)).SwitchAudioChannelAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.MuteAudioChannel(MuteAudioChannelRequest request)
        {
            return base.Channel.MuteAudioChannel(request);
        }
        
        public SimpleResponse MuteAudioChannel(MuteAudioChannel MuteAudioChannel1)
        {
            MuteAudioChannelRequest inValue = new MuteAudioChannelRequest();
            inValue.MuteAudioChannel = MuteAudioChannel1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).MuteAudioChannel(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.MuteAudioChannelAsync(MuteAudioChannelRequest request)
        {
            return base.Channel.MuteAudioChannelAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> MuteAudioChannelAsync(MuteAudioChannel MuteAudioChannel)
        {
            MuteAudioChannelRequest inValue = new MuteAudioChannelRequest();
            inValue.MuteAudioChannel = MuteAudioChannel;
            return ((LoopRecorderSOAPPortType)(this)).MuteAudioChannelAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.UnmuteAudioChannel(UnmuteAudioChannelRequest request)
        {
            return base.Channel.UnmuteAudioChannel(request);
        }
        
        public SimpleResponse UnmuteAudioChannel(UnmuteAudioChannel UnmuteAudioChannel1)
        {
            UnmuteAudioChannelRequest inValue = new UnmuteAudioChannelRequest();
            inValue.UnmuteAudioChannel = UnmuteAudioChannel1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).UnmuteAudioChannel(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.UnmuteAudioChannelAsync(UnmuteAudioChannelRequest request)
        {
            return base.Channel.UnmuteAudioChannelAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> UnmuteAudioChannelAsync(UnmuteAudioChannel UnmuteAudioChannel)
        {
            UnmuteAudioChannelRequest inValue = new UnmuteAudioChannelRequest();
            inValue.UnmuteAudioChannel = UnmuteAudioChannel;
            return ((LoopRecorderSOAPPortType)(this)).UnmuteAudioChannelAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.SelectVideoChannel(SelectVideoChannelRequest request)
        {
            return base.Channel.SelectVideoChannel(request);
        }
        
        public SimpleResponse SelectVideoChannel(SelectVideoChannel SelectVideoChannel1)
        {
            SelectVideoChannelRequest inValue = new SelectVideoChannelRequest();
            inValue.SelectVideoChannel = SelectVideoChannel1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).SelectVideoChannel(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.SelectVideoChannelAsync(SelectVideoChannelRequest request)
        {
            return base.Channel.SelectVideoChannelAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> SelectVideoChannelAsync(SelectVideoChannel SelectVideoChannel)
        {
            SelectVideoChannelRequest inValue = new SelectVideoChannelRequest();
            inValue.SelectVideoChannel = SelectVideoChannel;
            return ((LoopRecorderSOAPPortType)(this)).SelectVideoChannelAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.ToggleSdi(ToggleSdiRequest request)
        {
            return base.Channel.ToggleSdi(request);
        }
        
        public SimpleResponse ToggleSdi(ToggleSdi ToggleSdi1)
        {
            ToggleSdiRequest inValue = new ToggleSdiRequest();
            inValue.ToggleSdi = ToggleSdi1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).ToggleSdi(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.ToggleSdiAsync(ToggleSdiRequest request)
        {
            return base.Channel.ToggleSdiAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> ToggleSdiAsync(ToggleSdi ToggleSdi)
        {
            ToggleSdiRequest inValue = new ToggleSdiRequest();
            inValue.ToggleSdi = ToggleSdi;
            return ((LoopRecorderSOAPPortType)(this)).ToggleSdiAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetSdiSettingsResponse LoopRecorderSOAPPortType.GetSdiSettings(GetSdiSettingsRequest request)
        {
            return base.Channel.GetSdiSettings(request);
        }
        
        public SdiSettingsResponse GetSdiSettings(GetSdiSettings GetSdiSettings1)
        {
            GetSdiSettingsRequest inValue = new GetSdiSettingsRequest();
            inValue.GetSdiSettings = GetSdiSettings1;
            GetSdiSettingsResponse retVal = ((LoopRecorderSOAPPortType)(this)).GetSdiSettings(inValue);
            return retVal.SdiSettingsResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSdiSettingsResponse> LoopRecorderSOAPPortType.GetSdiSettingsAsync(GetSdiSettingsRequest request)
        {
            return base.Channel.GetSdiSettingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSdiSettingsResponse> GetSdiSettingsAsync(GetSdiSettings GetSdiSettings)
        {
            GetSdiSettingsRequest inValue = new GetSdiSettingsRequest();
            inValue.GetSdiSettings = GetSdiSettings;
            return ((LoopRecorderSOAPPortType)(this)).GetSdiSettingsAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.SelectAudioTrackForOutput(SelectAudioTrackForOutputRequest request)
        {
            return base.Channel.SelectAudioTrackForOutput(request);
        }
        
        public SimpleResponse SelectAudioTrackForOutput(SelectAudioTrackForOutput SelectAudioTrackForOutput1)
        {
            SelectAudioTrackForOutputRequest inValue = new SelectAudioTrackForOutputRequest();
            inValue.SelectAudioTrackForOutput = SelectAudioTrackForOutput1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).SelectAudioTrackForOutput(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.SelectAudioTrackForOutputAsync(SelectAudioTrackForOutputRequest request)
        {
            return base.Channel.SelectAudioTrackForOutputAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> SelectAudioTrackForOutputAsync(SelectAudioTrackForOutput SelectAudioTrackForOutput)
        {
            SelectAudioTrackForOutputRequest inValue = new SelectAudioTrackForOutputRequest();
            inValue.SelectAudioTrackForOutput = SelectAudioTrackForOutput;
            return ((LoopRecorderSOAPPortType)(this)).SelectAudioTrackForOutputAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.RemoveAudioTrackForOutput(RemoveAudioTrackForOutputRequest request)
        {
            return base.Channel.RemoveAudioTrackForOutput(request);
        }
        
        public SimpleResponse RemoveAudioTrackForOutput(RemoveAudioTrackForOutput RemoveAudioTrackForOutput1)
        {
            RemoveAudioTrackForOutputRequest inValue = new RemoveAudioTrackForOutputRequest();
            inValue.RemoveAudioTrackForOutput = RemoveAudioTrackForOutput1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).RemoveAudioTrackForOutput(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.RemoveAudioTrackForOutputAsync(RemoveAudioTrackForOutputRequest request)
        {
            return base.Channel.RemoveAudioTrackForOutputAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> RemoveAudioTrackForOutputAsync(RemoveAudioTrackForOutput RemoveAudioTrackForOutput)
        {
            RemoveAudioTrackForOutputRequest inValue = new RemoveAudioTrackForOutputRequest();
            inValue.RemoveAudioTrackForOutput = RemoveAudioTrackForOutput;
            return ((LoopRecorderSOAPPortType)(this)).RemoveAudioTrackForOutputAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.SetAudioMapping(SetAudioMappingRequest request)
        {
            return base.Channel.SetAudioMapping(request);
        }
        
        public SimpleResponse SetAudioMapping(SetAudioMapping SetAudioMapping1)
        {
            SetAudioMappingRequest inValue = new SetAudioMappingRequest();
            inValue.SetAudioMapping = SetAudioMapping1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).SetAudioMapping(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.SetAudioMappingAsync(SetAudioMappingRequest request)
        {
            return base.Channel.SetAudioMappingAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> SetAudioMappingAsync(SetAudioMapping SetAudioMapping)
        {
            SetAudioMappingRequest inValue = new SetAudioMappingRequest();
            inValue.SetAudioMapping = SetAudioMapping;
            return ((LoopRecorderSOAPPortType)(this)).SetAudioMappingAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetVersionInfoResponse1 LoopRecorderSOAPPortType.GetVersionInfo(GetVersionInfoRequest request)
        {
            return base.Channel.GetVersionInfo(request);
        }
        
        public GetVersionInfoResponse GetVersionInfo(GetVersionInfo GetVersionInfo1)
        {
            GetVersionInfoRequest inValue = new GetVersionInfoRequest();
            inValue.GetVersionInfo = GetVersionInfo1;
            GetVersionInfoResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).GetVersionInfo(inValue);
            return retVal.GetVersionInfoResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVersionInfoResponse1> LoopRecorderSOAPPortType.GetVersionInfoAsync(GetVersionInfoRequest request)
        {
            return base.Channel.GetVersionInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetVersionInfoResponse1> GetVersionInfoAsync(GetVersionInfo GetVersionInfo)
        {
            GetVersionInfoRequest inValue = new GetVersionInfoRequest();
            inValue.GetVersionInfo = GetVersionInfo;
            return ((LoopRecorderSOAPPortType)(this)).GetVersionInfoAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ValidateProfileResponse1 LoopRecorderSOAPPortType.ValidateProfile(ValidateProfileRequest request)
        {
            return base.Channel.ValidateProfile(request);
        }
        
        public ValidateProfileResponse ValidateProfile(ValidateProfile ValidateProfile1)
        {
            ValidateProfileRequest inValue = new ValidateProfileRequest();
            inValue.ValidateProfile = ValidateProfile1;
            ValidateProfileResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ValidateProfile(inValue);
            return retVal.ValidateProfileResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ValidateProfileResponse1> LoopRecorderSOAPPortType.ValidateProfileAsync(ValidateProfileRequest request)
        {
            return base.Channel.ValidateProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<ValidateProfileResponse1> ValidateProfileAsync(ValidateProfile ValidateProfile)
        {
            ValidateProfileRequest inValue = new ValidateProfileRequest();
            inValue.ValidateProfile = ValidateProfile;
            return ((LoopRecorderSOAPPortType)(this)).ValidateProfileAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        CheckProfileValidationResponse1 LoopRecorderSOAPPortType.CheckProfileValidation(CheckProfileValidationRequest request)
        {
            return base.Channel.CheckProfileValidation(request);
        }
        
        public CheckProfileValidationResponse CheckProfileValidation(CheckProfileValidation CheckProfileValidation1)
        {
            CheckProfileValidationRequest inValue = new CheckProfileValidationRequest();
            inValue.CheckProfileValidation = CheckProfileValidation1;
            CheckProfileValidationResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).CheckProfileValidation(inValue);
            return retVal.CheckProfileValidationResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckProfileValidationResponse1> LoopRecorderSOAPPortType.CheckProfileValidationAsync(CheckProfileValidationRequest request)
        {
            return base.Channel.CheckProfileValidationAsync(request);
        }
        
        public System.Threading.Tasks.Task<CheckProfileValidationResponse1> CheckProfileValidationAsync(CheckProfileValidation CheckProfileValidation)
        {
            CheckProfileValidationRequest inValue = new CheckProfileValidationRequest();
            inValue.CheckProfileValidation = CheckProfileValidation;
            return ((LoopRecorderSOAPPortType)(this)).CheckProfileValidationAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ConfigChangedResponse1 LoopRecorderSOAPPortType.ConfigChanged(ConfigChangedRequest request)
        {
            return base.Channel.ConfigChanged(request);
        }
        
        public ConfigChangedResponse ConfigChanged(ConfigChanged ConfigChanged1)
        {
            ConfigChangedRequest inValue = new ConfigChangedRequest();
            inValue.ConfigChanged = ConfigChanged1;
            ConfigChangedResponse1 retVal = ((LoopRecorderSOAPPortType)(this)).ConfigChanged(inValue);
            return retVal.ConfigChangedResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ConfigChangedResponse1> LoopRecorderSOAPPortType.ConfigChangedAsync(ConfigChangedRequest request)
        {
            return base.Channel.ConfigChangedAsync(request);
        }
        
        public System.Threading.Tasks.Task<ConfigChangedResponse1> ConfigChangedAsync(ConfigChanged ConfigChanged)
        {
            ConfigChangedRequest inValue = new ConfigChangedRequest();
            inValue.ConfigChanged = ConfigChanged;
            return ((LoopRecorderSOAPPortType)(this)).ConfigChangedAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ClipCreationStartResponse LoopRecorderSOAPPortType.SetClipWarningMessage(SetClipWarningMessageRequest request)
        {
            return base.Channel.SetClipWarningMessage(request);
        }
        
        public SimpleResponse SetClipWarningMessage(SetClipWarningMessage SetClipWarningMessage1)
        {
            SetClipWarningMessageRequest inValue = new SetClipWarningMessageRequest();
            inValue.SetClipWarningMessage = SetClipWarningMessage1;
            ClipCreationStartResponse retVal = ((LoopRecorderSOAPPortType)(this)).SetClipWarningMessage(inValue);
            return retVal.SimpleResponse;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClipCreationStartResponse> LoopRecorderSOAPPortType.SetClipWarningMessageAsync(SetClipWarningMessageRequest request)
        {
            return base.Channel.SetClipWarningMessageAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClipCreationStartResponse> SetClipWarningMessageAsync(SetClipWarningMessage SetClipWarningMessage)
        {
            SetClipWarningMessageRequest inValue = new SetClipWarningMessageRequest();
            inValue.SetClipWarningMessage = SetClipWarningMessage;
            return ((LoopRecorderSOAPPortType)(this)).SetClipWarningMessageAsync(inValue);
        }
    }
}
