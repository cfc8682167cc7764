/*
 * Shared vocabulary types with no behavior of their own: one enum of error codes for the root
 * namespace, and for the media namespace a frame-provider contract plus enums naming essence
 * kinds, compressed formats, video formats and engine states. Enum values are plain integer
 * constants, some numbered explicitly and some implicitly. An uninitialized field of any of these
 * enums reads as its zero member.
 */
namespace ValvaVik
{
    /// <summary>
    /// this enum contains values for the exception codes
    /// </summary>
    public enum MExceptionCode
    {
        /// <summary>
        /// None is 0, so a default-initialized code reads as None. Every later member counts up
        /// implicitly from 1, so inserting a member anywhere but the end shifts the numbers of all
        /// members after it. That matters wherever these codes are stored or passed on as integers.
        /// </summary>
        None = 0,
        Unknown,
        UnableToLoadAAFCOAPI,
        UnableToLoadInputFile,
        UnableToCreateAAFTemporaryFile,
        UnableToLoadAAFTemporaryFile,
        UnableToSaveDataInTemporaryFile,
        ErrorClosingAAF,
        UnableToCopyAAFToFinalDestination,
        UnableToLoadMetadataFromFile,
        InvalidMasterMobCountFoundInFile,
        TryingToAddMetadataToClosedFile,
        UpdatingDictionary,
        AddingDataToFile,
        SystemResource,
        InvalidParameters,
        ErrorUpdatingMetadata,
        TryingToAddSubClipTwice,
        ProductIdNotRegistered,
        IO_Error,
        UnexpectedFileStructure,
        UnsupportedFormat,
        NotImplemented,
        ParseError,
        InvalidState,
        SignalError,
        InvalidLicense
    }
}

namespace ValvaVik.Media
{
    // Generic interface for video frame providers
    public interface MISampleProvider
    {
        /// <summary>
        /// The signature carries only raw bytes, with no size, timestamp or pixel layout. Callers
        /// must know the frame format from elsewhere.
        /// </summary>
        byte[] next_frame();
    }
    
    /// <summary>
    /// Every member has an explicit value from 0 to 29, so members can be reordered without
    /// changing their numbers. Unknown is 0 and is what a default-initialized field holds.
    /// </summary>
    public enum MTrackDescriptorEssenceKind
    {
        MTrackDescriptorEssenceKind_Unknown = 0,
        MTrackDescriptorEssenceKind_AAC = 1,
        MTrackDescriptorEssenceKind_DNxHD = 2,
        MTrackDescriptorEssenceKind_H264 = 3,
        MTrackDescriptorEssenceKind_MPEG2 = 4,
        MTrackDescriptorEssenceKind_DVCPRO = 5,
        MTrackDescriptorEssenceKind_MPEGAudio = 6,
        MTrackDescriptorEssenceKind_PCM = 7,
        MTrackDescriptorEssenceKind_AIFF = 8,
        MTrackDescriptorEssenceKind_PCM_BLUERAY = 9,
        MTrackDescriptorEssenceKind_Uncompressed = 10,
        MTrackDescriptorEssenceKind_JFIF_15_1 = 11,
        MTrackDescriptorEssenceKind_JFIF_10_1 = 12,
        MTrackDescriptorEssenceKind_JFIF_10_1M = 13,
        MTrackDescriptorEssenceKind_AVCIntra = 14,
        MTrackDescriptorEssenceKind_ProRes_4444 = 15,
        MTrackDescriptorEssenceKind_ProRes_4444XQ = 16,
        MTrackDescriptorEssenceKind_ProRes_422Proxy = 17,
        MTrackDescriptorEssenceKind_ProRes_422LT = 18,
        MTrackDescriptorEssenceKind_ProRes_422 = 19,
        MTrackDescriptorEssenceKind_ProRes_422HQ = 20,
        MTrackDescriptorEssenceKind_JFIF_20_1 = 21,
        MTrackDescriptorEssenceKind_DNxHR_444 = 22,
        MTrackDescriptorEssenceKind_DNxHR_HQX = 23,
        MTrackDescriptorEssenceKind_DNxHR_HQ = 24,
        MTrackDescriptorEssenceKind_DNxHR_SQ = 25,
        MTrackDescriptorEssenceKind_DNxHR_LB = 26,
        MTrackDescriptorEssenceKind_ANC = 27,
        MTrackDescriptorEssenceKind_TICO = 28,
        MTrackDescriptorEssenceKind_Jpeg = 29
    }

    /// <summary>
    /// Values are explicit, but codec families are not contiguous: XAVC_Intra_100_HD is 28, Jpeg is
    /// 31, and further DNxHR and ProRes variants come at 29, 30, 32 and 33. Test for a family by
    /// listing its names, not by checking a numeric range.
    /// </summary>
    public enum MCompressedVideoFormats
    {
        None = 0,
        AVC_Intra_50 = 1,
        AVC_Intra_100 = 2,
        IMX_30 = 3,
        IMX_40 = 4,
        IMX_50 = 5,
        XAVC_Intra_300_CBG = 6,
        XAVC_Intra_480_CBG = 7,
        XAVC_Intra_300_VBR = 8,
        XAVC_Intra_480_VBR = 9,
        DNxHD_145 = 10,
        DNxHD_220 = 11,
        DNxHD_220X = 12,
        DNxHD_440x_444 = 13,
        DNxHD_36_45 = 14,
        DNxHR_444 = 15,
        DNxHR_HQ = 16,
        DNxHR_HQX = 17,
        DNxHR_SQ = 18,
        DNxHR_LB = 19,
        DNxHR_LB_1920x1080 = 20,
        DNxHR_LB_960x540 = 21,
        ProRes_422 = 22,
        ProRes_422_HQ = 23,
        ProRes_422_LT = 24,
        ProRes_422_Proxy = 25,
        ProRes_4444 = 26,
        ProRes_4444XQ = 27,
        XAVC_Intra_100_HD = 28,
        DNxHR_LB_1280x720 = 29,
        DNxHR_LB_720x480 = 30,
        Jpeg = 31,
        ProRes_422_LT_1920x1080 = 32,
        ProRes_422_Proxy_1920x1080 = 33
    }


    /// <summary>
    /// Numbering is implicit from NTSC = 0, so a zero-initialized field reads NTSC, not Invalid.
    /// Invalid is the last member, and its value, 38, equals the count of the members before it.
    /// </summary>
    public enum MVideoFormats
    {
        NTSC = 0,
        PAL,
        hd_1080p2398,
        hd_1080p24,
        hd_1080p25,
        hd_1080p2997,
        hd_1080p30,
        hd_1080p50,
        hd_1080p50_B,
        hd_1080p5994,
        hd_1080p5994_B,
        hd_1080p60,
        hd_1080p60_B,
        hd_1080i50,
        hd_1080i5994,
        hd_1080i60,
        hd_720p50,
        hd_720p5994,
		hd_720p60,
        hd_1080psf2997,
        hd_1080psf25,
        hd_1080psf2398,
        uhd_60p,
        uhd_60p_B,
        uhd_5994p,
        uhd_5994p_B,
        uhd_50p,
        uhd_50p_B,
        uhd_30p,
        uhd_2997p,
        uhd_25p,
        uhd_24p,
		uhd_2398p,
		uhd_2997psf,
        uhd_25psf,
        uhd_2398psf,
        hd_1080i5994_as_progressive,
        hd_1080i50_as_progressive,
        Invalid
    }

    /// <summary>
    /// Values are implicit, so State_Starting is 0 and is the default. Adding a member anywhere but
    /// the end renumbers the members that follow.
    /// </summary>
    public enum EngineState
    {
        State_Starting,
        State_Running,
        State_Failed,
        State_Finished,
        State_Aborted
    }
}
