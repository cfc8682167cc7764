/*
 * Maps an encoding kind to the output target kinds it can be written to, using one fixed switch.
 * The string argument matters for one encoding kind only, where a thumbnail request is routed to
 * JPEG instead of the QuickTime targets. The switch has no default branch, so any encoding kind it
 * does not list gives an empty sequence rather than an exception.
 */
using System.Collections.Generic;
using ValvaVik.Media;

namespace ElreRia.Utils
{
    public static class TargetHelper
    {
        /// <summary>
        /// Returns a new list on every call, in the order of the Add calls in the matched case. For
        /// example, H264Streaming yields MPEGDash, MPEGDashLive, F4V, ISMV, M3U8, MOV and MP4 in
        /// that sequence. kindName may be null, because only the Dv100QTxdcam720 case reads it.
        /// </summary>
        public static IEnumerable<MTargetKind> GetTargetKinds(MEncodingKind mEncodingKind, string kindName)
        {
            // The list stays empty when no case matches, which is the result for any encoding kind
            // absent from the switch.
            var resultTargetKinds = new List<MTargetKind>();

            switch (mEncodingKind)
            {
                // Both AVC-Intra 100 variants share a target set that adds MOV to the two targets,
                // Avid OPAtom and MXF OP1a, given to the AVC-Intra kinds in the next group.
                case MEncodingKind.EncodingKind_AvcIntra100Pn1080Vbr20:
                case MEncodingKind.EncodingKind_AvcIntra100Pn1080Vbr20CBG:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                    break;
                case MEncodingKind.EncodingKind_AvcIntra50Pn720Vbr15:
                case MEncodingKind.EncodingKind_AVCIntra:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    break;
                // This is the only case that offers streaming containers. No other case adds DASH,
                // F4V, ISMV, M3U8 or MP4.
                case MEncodingKind.EncodingKind_H264Streaming:
                    resultTargetKinds.Add(MTargetKind.TargetKind_MPEGDash);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MPEGDashLive);
                    resultTargetKinds.Add(MTargetKind.TargetKind_F4V);
                    resultTargetKinds.Add(MTargetKind.TargetKind_ISMV);
                    resultTargetKinds.Add(MTargetKind.TargetKind_M3U8);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MP4);
                    break;
                // These DNxHD kinds get a single target, Avid OPAtom, and nothing else.
                case MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50:
                case MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq442_1920x1080i59Pn4Channel:
                case MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq444_1920x1080i59Pn4Channel:
                case MEncodingKind.EncodingKind_DnxhdHr422Lb1920x1080i59Audio4Channel:
                case MEncodingKind.EncodingKind_DnxhdHr422MbvbrHq1920x1080i50Pn4Channel:
                case MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    break;
                case MEncodingKind.EncodingKind_Dv100QTxdcam720:
                    {
                        // The comparison is exact and case-sensitive. "Thumbnail" gives [JPEG],
                        // while "thumbnail", null or any other text gives [MOV,
                        // MOVReferenceFiles].
                        if (kindName == "Thumbnail")
                        {
                            resultTargetKinds.Add(MTargetKind.TargetKind_JPEG);
                        }
                        else
                        {
                            resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                            resultTargetKinds.Add(MTargetKind.TargetKind_MOVReferenceFiles);
                        }
                    }
                    break;
                // This kind, on its own case label, gets all four of Avid OPAtom, MXF OP1a, MOV
                // and MOV reference files.
                case MEncodingKind.EncodingKind_CfhddDvcproHdQt:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOVReferenceFiles);
                    break;
                // This group offers MOV reference files alongside MOV and MXF OP1a, but not Avid
                // OPAtom.
                case MEncodingKind.EncodingKind_DnxhdHr444BvbrXq1920x1080p29Vbr1920Lossless:
                case MEncodingKind.EncodingKind_DnxhdHr444BvbrXq1920x1080p50Vbr1920Lossless:
                case MEncodingKind.EncodingKind_DnxhdHr444Bvbr1920x1080p29Vbr1920Lossless:
                case MEncodingKind.EncodingKind_DnxhdHr444Bvbr1920x1080p50Vbr1920Lossless:
                case MEncodingKind.EncodingKind_DnxhdHr444BvbrXq1920x1080p23976Vbr1920Lossless:
                case MEncodingKind.EncodingKind_DNxHR_444:
                case MEncodingKind.EncodingKind_Oxf:
                case MEncodingKind.EncodingKind_CompressedTier1:
                case MEncodingKind.EncodingKind_CompressedTier2:
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOVReferenceFiles);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    break;
                case MEncodingKind.EncodingKind_DNxHR_SQ:
                case MEncodingKind.EncodingKind_DNxHR_HQX:
                case MEncodingKind.EncodingKind_DNxHR_HQ:
                case MEncodingKind.EncodingKind_DNxHD:
                case MEncodingKind.EncodingKind_Uncompressed:
                case MEncodingKind.EncodingKind_ProRes422HQ:
                case MEncodingKind.EncodingKind_ProRes422:
                case MEncodingKind.EncodingKind_ProRes422LT:
                case MEncodingKind.EncodingKind_ProRes422Proxy:
                case MEncodingKind.EncodingKind_ProRes4444:
                case MEncodingKind.EncodingKind_ProRes4444XQ:
                case MEncodingKind.EncodingKind_Jpeg:
                case MEncodingKind.EncodingKind_DaviDv:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    break;
                // EncodingKind_Invalid is grouped here, so even an invalid encoding kind yields
                // MXF OP1a and Avid OPAtom rather than an empty list. This group adds MXF OP1a
                // first, so it precedes Avid OPAtom in the result.
                case MEncodingKind.EncodingKind_MpegDash:
                case MEncodingKind.EncodingKind_MpegDashViaHls:
                case MEncodingKind.EncodingKind_Rewrap:
                case MEncodingKind.EncodingKind_Invalid:
                case MEncodingKind.EncodingKind_OP1A:
                case MEncodingKind.EncodingKind_XDCAM_HD:
                case MEncodingKind.EncodingKind_IMX_30:
                case MEncodingKind.EncodingKind_IMX_40:
                case MEncodingKind.EncodingKind_IMX_50:
                case MEncodingKind.EncodingKind_XAVC_LGOP:
                case MEncodingKind.EncodingKind_XAVCIntra_300_CBG:
                case MEncodingKind.EncodingKind_XAVCIntra_480_CBG:
                case MEncodingKind.EncodingKind_XAVCIntra_300_VBR:
                case MEncodingKind.EncodingKind_XAVCIntra_480_VBR:
                case MEncodingKind.EncodingKind_XAVCIntra_100_HD:
                case MEncodingKind.EncodingKind_DNxHR_LB:
                case MEncodingKind.EncodingKind_DNxHDHR_LBxBVBRCustomWithCustomBandwidthEncodingSettings:
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    break;
                // These kinds get the same two targets as the AvcIntra50Pn720Vbr15 group above,
                // kept as a separate case group.
                case MEncodingKind.EncodingKind_AvcIntra50Pn720Vbr15CBG:
                case MEncodingKind.EncodingKind_Dv100NTSC:
                case MEncodingKind.EncodingKind_Dv100PAL:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    break;
                // DV25 gets the full QuickTime set, unlike the DV100 NTSC/PAL kinds just above,
                // which stop at the two MXF-based targets.
                case MEncodingKind.EncodingKind_Dv25NTSC:
                case MEncodingKind.EncodingKind_Dv25PAL:
                    resultTargetKinds.Add(MTargetKind.TargetKind_AvidOPAtom);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MXFOP1a);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOV);
                    resultTargetKinds.Add(MTargetKind.TargetKind_MOVReferenceFiles);
                    break;
            }

            return resultTargetKinds;
        }
    }
}
