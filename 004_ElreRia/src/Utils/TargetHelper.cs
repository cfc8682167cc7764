using System.Collections.Generic;
using ValvaVik.Media;

namespace ElreRia.Utils
{
    /// <summary>
    /// Maps each encoding kind to the output containers it may be written to. The order of entries
    /// is the order callers receive them.
    /// </summary>
    public static class TargetHelper
    {
        /// <summary>
        /// kindName matters only for Dv100QTxdcam720, where "Thumbnail" switches the result to
        /// JPEG. Any encoding kind not listed yields an empty list, never null.
        /// </summary>
        public static IEnumerable<MTargetKind> GetTargetKinds(MEncodingKind mEncodingKind, string kindName)
        {
            var resultTargetKinds = new List<MTargetKind>();

            switch (mEncodingKind)
            {
                case MEncodingKind.AvcIntra100Pn1080Vbr20:
                case MEncodingKind.AvcIntra100Pn1080Vbr20CBG:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    resultTargetKinds.Add(MTargetKind.Mov);
                    break;
                case MEncodingKind.AvcIntra50Pn720Vbr15:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    break;
                case MEncodingKind.UML4222b:
                    resultTargetKinds.Add(MTargetKind.MpdDash);
                    resultTargetKinds.Add(MTargetKind.MpdDashLive);
                    resultTargetKinds.Add(MTargetKind.F4v);
                    resultTargetKinds.Add(MTargetKind.Ismv);
                    resultTargetKinds.Add(MTargetKind.M3u8Ts);
                    resultTargetKinds.Add(MTargetKind.Mov);
                    resultTargetKinds.Add(MTargetKind.Mp4);
                    break;
                case MEncodingKind.DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50:
                case MEncodingKind.DnxhdHr422LbvbrXq442_1920x1080i59Pn4Channel:
                case MEncodingKind.DnxhdHr422LbvbrXq444_1920x1080i59Pn4Channel:
                case MEncodingKind.DnxhdHr422Lb1920x1080i59Audio4Channel:
                case MEncodingKind.DnxhdHr422MbvbrHq1920x1080i50Pn4Channel:
                case MEncodingKind.Dnxhd_ProxyHr422LowBvbrHq1920x1080p50:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    break;
                // This is the only case whose result depends on kindName rather than on the
                // encoding kind alone.
                case MEncodingKind.Dv100QTxdcam720:
                    {
                        // Exact, case-sensitive match, so "thumbnail" or null falls through to the
                        // MOV targets.
                        if (kindName == "Thumbnail")
                        {
                            resultTargetKinds.Add(MTargetKind.Jpeg);
                        }
                        else
                        {
                            resultTargetKinds.Add(MTargetKind.Mov);
                            resultTargetKinds.Add(MTargetKind.MovReferenceFiles);
                        }
                    }
                    break;
                case MEncodingKind.CfhddDvcproHdQt:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    resultTargetKinds.Add(MTargetKind.Mov);
                    resultTargetKinds.Add(MTargetKind.MovReferenceFiles);
                    break;
                case MEncodingKind.DnxhdHr444BvbrXq1920x1080p29Vbr1920Lossless:
                case MEncodingKind.DnxhdHr444BvbrXq1920x1080p50Vbr1920Lossless:
                case MEncodingKind.DnxhdHr444Bvbr1920x1080p29Vbr1920Lossless:
                case MEncodingKind.DnxhdHr444Bvbr1920x1080p50Vbr1920Lossless:
                case MEncodingKind.DnxhdHr444BvbrXq1920x1080p23976Vbr1920Lossless:
                case MEncodingKind.Oxf:
                    resultTargetKinds.Add(MTargetKind.Mov);
                    resultTargetKinds.Add(MTargetKind.MovReferenceFiles);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    break;
                case MEncodingKind.DnxhrSq:
                case MEncodingKind.DNxHD:
                case MEncodingKind.ProResHqQT:
                case MEncodingKind.Jpeg:
                case MEncodingKind.DaviDv:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    resultTargetKinds.Add(MTargetKind.Mov);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    break;
                // These kinds list MXF before Avid, unlike most other cases, so callers that take
                // the first entry get MXF here.
                case MEncodingKind.MpegDash:
                case MEncodingKind.MpegDashViaHls:
                case MEncodingKind.Rewrap:
                case MEncodingKind.OP1A:
                case MEncodingKind.DNxHDHR_LB:
                case MEncodingKind.DNxHDHR_LBxBVBRCustomWithCustomBandwidthEncodingSettings:
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    resultTargetKinds.Add(MTargetKind.Avid);
                    break;
                case MEncodingKind.AvcIntra50Pn720Vbr15CBG:
                case MEncodingKind.Dv100NTSC:
                case MEncodingKind.Dv100PAL:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    break;
                case MEncodingKind.Dv25NTSC:
                case MEncodingKind.Dv25PAL:
                    resultTargetKinds.Add(MTargetKind.Avid);
                    resultTargetKinds.Add(MTargetKind.Mxf);
                    resultTargetKinds.Add(MTargetKind.Mov);
                    resultTargetKinds.Add(MTargetKind.MovReferenceFiles);
                    break;
            }

            // A new list on every call, so callers may modify it without affecting later calls.
            return resultTargetKinds;
        }
    }
}
