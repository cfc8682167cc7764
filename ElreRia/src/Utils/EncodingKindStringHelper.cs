/*
 * Turns each encoding kind into the text shown for it, using one switch in a single extension
 * method. Kinds with a case get a hand-written name. Every other kind falls through to a name
 * built from its enum member. Because tiers keep this text as their kind name, editing a returned
 * string makes it differ from text stored before the edit.
 */
using ValvaVik.Media;

namespace ElreRia.Utils
{
    /// <summary>
    /// Display names of the encoding kinds; codecs named after their kind show these, and tiers
    /// store them as their kind name.
    /// </summary>
    public static class EncodingKindStringHelper
    {
        /// <summary>
        /// The prefix is stripped only when the enum name begins with it. A member named
        /// EncodingKind_X that has no case of its own shows as "X", and keeps any underscores in
        /// the rest of the member name.
        /// </summary>
        private const string KindPrefix = "EncodingKind_";

        /// <summary>
        /// A kind without a name of its own shows its enum name without the prefix.
        /// </summary>
        public static string ToFriendlyString(this MEncodingKind me)
        {
            // The explicit cases cover kinds whose plain enum name reads badly. Without its case,
            // EncodingKind_XDCAM_HD would fall to the default and show "XDCAM_HD" instead of
            // "XDCAM HD". Removing a case changes the name shown, and the name stored, for that
            // kind.
            switch (me)
            {
                case MEncodingKind.EncodingKind_XDCAM_HD:
                    return "XDCAM HD";
                case MEncodingKind.EncodingKind_H264Streaming:
                    return "H264 Web Proxy";
                case MEncodingKind.EncodingKind_H264EditRes:
                    return "H264 Edit Res";
                case MEncodingKind.EncodingKind_H2642MbpsEditRes:
                    return "H264 2Mbps Edit Res";
                // The two 10:1 kinds differ only by the trailing "m" in their text, which keeps
                // them apart where the kind name is shown.
                case MEncodingKind.EncodingKind_JFIF_10_1:
                    return "JFIF 10:1";
                case MEncodingKind.EncodingKind_JFIF_15_1:
                    return "JFIF 15:1";
                case MEncodingKind.EncodingKind_JFIF_20_1:
                    return "JFIF 20:1";
                case MEncodingKind.EncodingKind_JFIF_10_1M:
                    return "JFIF 10:1m";
                case MEncodingKind.EncodingKind_AVCIntra:
                    return "AVC-Intra";
                case MEncodingKind.EncodingKind_ProRes422:
                    return "ProRes 422";
                case MEncodingKind.EncodingKind_ProRes422HQ:
                    return "ProRes 422 HQ";
                case MEncodingKind.EncodingKind_ProRes422LT:
                    return "ProRes 422 LT";
                case MEncodingKind.EncodingKind_ProRes422Proxy:
                    return "ProRes 422 Proxy";
                case MEncodingKind.EncodingKind_ProRes4444:
                    return "ProRes 4444";
                case MEncodingKind.EncodingKind_ProRes4444XQ:
                    return "ProRes 4444 XQ";
                case MEncodingKind.EncodingKind_DNxHR_444:
                    return "DNxHR 444";
                case MEncodingKind.EncodingKind_DNxHR_HQX:
                    return "DNxHR HQX";
                case MEncodingKind.EncodingKind_DNxHR_HQ:
                    return "DNxHR HQ";
                case MEncodingKind.EncodingKind_DNxHR_SQ:
                    return "DNxHR SQ";
                case MEncodingKind.EncodingKind_DNxHR_LB:
                    return "DNxHR LB";
                case MEncodingKind.EncodingKind_XAVC_LGOP:
                    return "XAVC Long GOP";
                case MEncodingKind.EncodingKind_XAVCIntra_300_CBG:
                    return "XAVC Intra 300 CBG";
                case MEncodingKind.EncodingKind_XAVCIntra_480_CBG:
                    return "XAVC Intra 480 CBG";
                case MEncodingKind.EncodingKind_XAVCIntra_300_VBR:
                    return "XAVC Intra 300 VBR";
                case MEncodingKind.EncodingKind_XAVCIntra_480_VBR:
                    return "XAVC Intra 480 VBR";
                case MEncodingKind.EncodingKind_XAVCIntra_100_HD:
                    return "XAVC Intra 100 HD";
                case MEncodingKind.EncodingKind_IMX_30:
                    return "IMX 30";
                case MEncodingKind.EncodingKind_IMX_40:
                    return "IMX 40";
                case MEncodingKind.EncodingKind_IMX_50:
                    return "IMX 50";
                case MEncodingKind.EncodingKind_CompressedTier1:
                    return "Compressed Tier 1";
                case MEncodingKind.EncodingKind_CompressedTier2:
                    return "Compressed Tier 2";
                case MEncodingKind.EncodingKind_Jpeg:
                    return "JPEG";
                // These two kinds show a much shorter name than their enum member. Through the
                // fallback they would show the whole member name after the prefix.
                case MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50:
                    return "Avid Proxy DNxHR LB 3840x2160p50";
                case MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50:
                    return "Avid Proxy DNxHD LB 1920x1080p50";
                // Reached by kinds without a case and by values outside the enum. ToString of an
                // undefined value gives its number, such as "42", which has no prefix and is
                // returned as it is. Any other name that does not start with the prefix is also
                // returned whole.
                default:
                    var name = me.ToString();
                    return name.StartsWith(KindPrefix) ? name.Substring(KindPrefix.Length) : name;
            }
        }
    }
}
