/*
 * Lists the output codecs on offer. Each class pairs an MEncodingKind with a display name fixed by
 * its parameterless constructor, and some add static string settings such as bit rate, frame size,
 * GOP size or component depth. Kind alone does not pick one entry: the DNxHD, DNxHR LB, ProRes LT,
 * ProRes Proxy, XDCAM HD and AVC-Intra groups each share a kind, so the type or its Name is what
 * tells them apart. The settings are static, so they are read through the concrete type, not
 * through a Codec reference, and they are strings rather than numbers.
 */
using ValvaVik.Media;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
namespace ElreRia.Model
{
    public class Codec : ICodec
    {
        /// <summary>
        /// Both values are set only here. The private setters block changes from outside the class,
        /// and Codec itself never changes them.
        /// </summary>
        public Codec(MEncodingKind kind, string name)
        {
            Kind = kind;
            Name = name;
        }

        public MEncodingKind Kind { get; private set; }
        public string Name { get; private set; }
    }



    public class WebProxyCodec : Codec
    {
        /// <summary>
        /// Uses the H.264 streaming kind, named by the ToFriendlyString helper on that kind. The
        /// settings below are fixed strings.
        /// </summary>
        public WebProxyCodec() : base(MEncodingKind.EncodingKind_H264Streaming, MEncodingKind.EncodingKind_H264Streaming.ToFriendlyString())
        {
        }

        /// <summary>
        /// Bit rates are read as bits per second, as in the DNxHD entries: 96000 is 96 kbit/s of
        /// audio and 1500000 is 1.5 Mbit/s of video.
        /// </summary>
        public static string AudioBitRate => "96000";
        public static string VideoBitRate => "1500000";
        /// <summary>
        /// 640 by 360 keeps the 16:9 shape of 1920 by 1080 at one third of each side.
        /// </summary>
        public static string Width => "640";
        public static string Height => "360";
        public static string GopSize => "50";
        public static string Volume => "9";
    }

    public class Dnxhr444Codec : Codec
    {
        public Dnxhr444Codec() : base(MEncodingKind.EncodingKind_DNxHR_444, MEncodingKind.EncodingKind_DNxHR_444.ToFriendlyString())
        {
        }
    }

    public class DnxhrHqxCodec : Codec
    {
        public DnxhrHqxCodec() : base(MEncodingKind.EncodingKind_DNxHR_HQX, MEncodingKind.EncodingKind_DNxHR_HQX.ToFriendlyString())
        {
        }
    }

    public class DnxhrHqCodec : Codec
    {
        public DnxhrHqCodec() : base(MEncodingKind.EncodingKind_DNxHR_HQ, MEncodingKind.EncodingKind_DNxHR_HQ.ToFriendlyString())
        {
        }
    }

    public class DnxhrSqCodec : Codec
    {
        public DnxhrSqCodec() : base(MEncodingKind.EncodingKind_DNxHR_SQ, MEncodingKind.EncodingKind_DNxHR_SQ.ToFriendlyString())
        {
        }
    }

    public class DnxhrLbCodec : Codec
    {
        public DnxhrLbCodec() : base(MEncodingKind.EncodingKind_DNxHR_LB, MEncodingKind.EncodingKind_DNxHR_LB.ToFriendlyString())
        {
        }

        /// <summary>
        /// Width and Height are "0" here, while DnxhrLbCustomCodec, which has the same kind, sets
        /// 960 by 540.
        /// </summary>
        public static string Width => "0";
        public static string Height => "0";
    }

    public class DnxhrLbCustomCodec : Codec
    {
        /// <summary>
        /// Same kind as DnxhrLbCodec. Only the " Custom" name suffix and the 960 by 540 size, half
        /// of 1920 by 1080 on each side, set it apart.
        /// </summary>
        public DnxhrLbCustomCodec() : base(MEncodingKind.EncodingKind_DNxHR_LB, MEncodingKind.EncodingKind_DNxHR_LB.ToFriendlyString() + " Custom")
        {
        }

        public static string Width => "960";
        public static string Height => "540";
    }

    public class RewrapCodec : Codec
    {
        /// <summary>
        /// Pairs the invalid kind with the fixed name "Rewrap" and carries no settings.
        /// </summary>
        public RewrapCodec() : base(MEncodingKind.EncodingKind_Invalid, "Rewrap")
        {
        }
    }

    /// <summary>
    /// Several DNXHD entries share the DNxHD kind; the bit rate and component depth below are
    /// what set them apart.
    /// </summary>
    public class Dnxhd220XCodec : Codec
    {
        /// <summary>
        /// Has the same 220000000 bit rate as Dnxhd220Codec, so only VideoComponentDepth, 10 here
        /// and 8 there, separates their settings.
        /// </summary>
        public Dnxhd220XCodec()
            : base(MEncodingKind.EncodingKind_DNxHD, "DNXHD 220X (440X) (175X)")
        {
        }

        public static string VideoBitRate => "220000000";
        public static string VideoComponentDepth => "10";
    }

    public class Dnxhd_444_440XCodec : Codec
    {
        public Dnxhd_444_440XCodec()
            : base(MEncodingKind.EncodingKind_DNxHD, "DNXHD 444 440X (880X) (350X)")
        {
        }

        /// <summary>
        /// 440000000 is twice the 220X rate, at the same depth of 10.
        /// </summary>
        public static string VideoBitRate => "440000000";
        public static string VideoComponentDepth => "10";
    }

    public class Dnxhd220Codec : Codec
    {
        public Dnxhd220Codec() : base(MEncodingKind.EncodingKind_DNxHD, "DNXHD 220 (440) (175)")
        {
        }

        public static string VideoBitRate => "220000000";
        public static string VideoComponentDepth => "8";
    }

    public class ProRes422 : Codec
    {
        public ProRes422() : base(MEncodingKind.EncodingKind_ProRes422, MEncodingKind.EncodingKind_ProRes422.ToFriendlyString())
        {

        }
    }
    public class ProRes422HQ : Codec
    {
        public ProRes422HQ() : base(MEncodingKind.EncodingKind_ProRes422HQ, MEncodingKind.EncodingKind_ProRes422HQ.ToFriendlyString())
        {

        }
    }
    public class ProRes422LT : Codec
    {
        public ProRes422LT() : base(MEncodingKind.EncodingKind_ProRes422LT, MEncodingKind.EncodingKind_ProRes422LT.ToFriendlyString()) { }
    }
    public class ProRes422LT_1920x1080 : Codec
    {
        /// <summary>
        /// This suffix has an underscore, "_1920x1080", while the Proxy counterpart below has none,
        /// so one suffix cannot match both names.
        /// </summary>
        public ProRes422LT_1920x1080() : base(MEncodingKind.EncodingKind_ProRes422LT, MEncodingKind.EncodingKind_ProRes422LT.ToFriendlyString() + "_1920x1080") { }

        /// <summary>
        /// These sizes are static, so only code holding this exact type can read them.
        /// </summary>
        public static string Width => "1920";
        public static string Height => "1080";
    }
    public class ProRes422Proxy : Codec
    {
        public ProRes422Proxy() : base(MEncodingKind.EncodingKind_ProRes422Proxy, MEncodingKind.EncodingKind_ProRes422Proxy.ToFriendlyString()) { }
    }
    /// <summary>
    /// The name ends in "1920x1080" with no underscore, as stored tiers name this entry.
    /// </summary>
    public class ProRes422Proxy_1920x1080: Codec
    {
        public ProRes422Proxy_1920x1080() : base(MEncodingKind.EncodingKind_ProRes422Proxy, MEncodingKind.EncodingKind_ProRes422Proxy.ToFriendlyString() + "1920x1080") { }
        public static string Width => "1920";
        public static string Height => "1080";
    }
    public class ProRes4444 : Codec
    {
        public ProRes4444() : base(MEncodingKind.EncodingKind_ProRes4444, MEncodingKind.EncodingKind_ProRes4444.ToFriendlyString()) { }
    }
    public class ProRes4444XQ : Codec
    {
        public ProRes4444XQ() : base(MEncodingKind.EncodingKind_ProRes4444XQ, MEncodingKind.EncodingKind_ProRes4444XQ.ToFriendlyString()) { }
    }

    public class Dnxhd145Codec : Codec
    {
        public Dnxhd145Codec()
            : base(MEncodingKind.EncodingKind_DNxHD, "DNXHD 145 (290) (115)")
        {
        }

        /// <summary>
        /// 145000000 is 145 Mbit/s at 8 bits, also under the DNxHD kind.
        /// </summary>
        public static string VideoBitRate => "145000000";
        public static string VideoComponentDepth => "8";
    }

    public class Dnxhd36Codec : Codec
    {
        public Dnxhd36Codec()
            : base(MEncodingKind.EncodingKind_DNxHD, "DNXHD 36-45")
        {
        }

        /// <summary>
        /// 36000000 is 36 Mbit/s at 8 bits, still under the DNxHD kind.
        /// </summary>
        public static string VideoBitRate => "36000000";
        public static string VideoComponentDepth => "8";
    }



    /// <summary>
    /// The three XDCAM entries share the XDCAM HD kind and differ only by bit rate: 50, 35 and
    /// 17.5 Mbit/s.
    /// </summary>
    public class Xdcamhd422Codec : Codec
    {
        public Xdcamhd422Codec()
            : base(MEncodingKind.EncodingKind_XDCAM_HD, "XDCAM HD 422")
        {
        }

        public static string VideoBitRate => "50000000";
    }

    public class Xdcam35Codec : Codec
    {
        public Xdcam35Codec()
            : base(MEncodingKind.EncodingKind_XDCAM_HD, "XDCAM 35")
        {
        }

        public static string VideoBitRate => "35000000";
    }

    public class Xdcam17Codec : Codec
    {
        public Xdcam17Codec()
            : base(MEncodingKind.EncodingKind_XDCAM_HD, "XDCAM 17.5")
        {
        }

        public static string VideoBitRate => "17500000";
    }



    public class AvcIntra100Codec : Codec
    {
        public AvcIntra100Codec()
            : base(MEncodingKind.EncodingKind_AVCIntra, "AVC-Intra 100")
        {
        }

        /// <summary>
        /// The bit rate matches the number in the name: 100000000 is 100 Mbit/s.
        /// </summary>
        public static string VideoBitRate => "100000000";
    }

    public class AvcIntra50Codec : Codec
    {
        public AvcIntra50Codec()
            : base(MEncodingKind.EncodingKind_AVCIntra, "AVC-Intra 50")
        {
        }

        /// <summary>
        /// 50000000 equals the rate of Xdcamhd422Codec. Their kinds differ, so bit rate alone does
        /// not identify an entry.
        /// </summary>
        public static string VideoBitRate => "50000000";
    }

    public class XavcLgopCodec : Codec
    {
        /// <summary>
        /// Each XAVC entry below has its own kind and a fixed name, with no static settings.
        /// </summary>
        public XavcLgopCodec() : base(MEncodingKind.EncodingKind_XAVC_LGOP, "XAVC Lgop") { }
    }
    public class XavcIntra300CBG : Codec
    {
        public XavcIntra300CBG() : base(MEncodingKind.EncodingKind_XAVCIntra_300_CBG, "XAVCIntra 300 CBG") { }
    }
    public class XavcIntra480CBG : Codec
    {
        public XavcIntra480CBG() : base(MEncodingKind.EncodingKind_XAVCIntra_480_CBG, "XAVCIntra 480 CBG") { }
    }
    public class XavcIntra300VBR : Codec
    {
        public XavcIntra300VBR() : base(MEncodingKind.EncodingKind_XAVCIntra_300_VBR, "XAVCIntra 300 VBR") { }
    }
    public class XavcIntra480VBR : Codec
    {
        public XavcIntra480VBR() : base(MEncodingKind.EncodingKind_XAVCIntra_480_VBR, "XAVCIntra 480 VBR") { }
    }

    public class XavcIntra100HD : Codec
    {
        public XavcIntra100HD() : base(MEncodingKind.EncodingKind_XAVCIntra_100_HD, "XAVCIntra 100 HD") { }
    }

    public class Imx30 : Codec
    {
        /// <summary>
        /// The three IMX entries each use their own kind and carry no settings. The number in the
        /// name is not stored as a bit rate.
        /// </summary>
        public Imx30()
            : base(MEncodingKind.EncodingKind_IMX_30, "IMX 30")
        {
        }
    }

    public class Imx40 : Codec
    {
        public Imx40()
            : base(MEncodingKind.EncodingKind_IMX_40, "IMX 40")
        {
        }
    }

    public class Imx50 : Codec
    {
        public Imx50()
            : base(MEncodingKind.EncodingKind_IMX_50, "IMX 50")
        {
        }
    }

    public class UncompressedCodec : Codec
    {
        /// <summary>
        /// Carries only its kind and name, with no settings.
        /// </summary>
        public UncompressedCodec()
            : base(MEncodingKind.EncodingKind_Uncompressed, "Uncompressed")
        {
        }

    }

    /// <summary>
    /// Uses the compressed tier 1 kind under its tier name.
    /// </summary>
    public class CompressedTier1 : Codec
    {
        public CompressedTier1() : base(MEncodingKind.EncodingKind_CompressedTier1, "Compressed Tier 1") { }
    }


}
