using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

/// <summary>
/// Rewrap is -1 so the codec kinds start at 0; the numeric values are positional, so append new
/// kinds rather than inserting them.
/// </summary>
public enum MEncodingKind
{
    EncodingKind_Rewrap = -1,
    EncodingKind_DNxHD,
    EncodingKind_XDCAM_HD,
    EncodingKind_H264Streaming,
    EncodingKind_H264EditRes,
    EncodingKind_JFIF_10_1,
    EncodingKind_JFIF_15_1,
    EncodingKind_Uncompressed,
    EncodingKind_JFIF_10_1M,
    EncodingKind_AVCIntra,
    EncodingKind_ProRes422HQ,
    EncodingKind_ProRes422,
    EncodingKind_ProRes422LT,
    EncodingKind_ProRes422Proxy,
    EncodingKind_ProRes4444,
    EncodingKind_ProRes4444XQ,
    EncodingKind_JFIF_20_1,
    EncodingKind_DNxHR_HQX,
    EncodingKind_DNxHR_HQ,
    EncodingKind_DNxHR_SQ,
    EncodingKind_DNxHR_LB,
    EncodingKind_XAVC_LGOP,
    EncodingKind_XAVCIntra_300_CBG,
    EncodingKind_XAVCIntra_480_CBG,
    EncodingKind_XAVCIntra_300_VBR,
    EncodingKind_XAVCIntra_480_VBR,
    EncodingKind_IMX_30,
    EncodingKind_IMX_40,
    EncodingKind_IMX_50,
    EncodingKind_CompressedTier1,
    EncodingKind_CompressedTier2,
    EncodingKind_DNxHR_444,
    EncodingKind_H2642MbpsEditRes,
    EncodingKind_XAVCIntra_100_HD
}
