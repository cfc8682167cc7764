/*
 * Builds the codec-selection menu tree. Each Create method returns a new top-level WPF menu item
 * labelled with a codec family and filled with one child item per codec, in the order they are
 * added. Child items carry the ICodec they were built from, so a click handler can read the chosen
 * codec from the item instead of parsing its header text. Each call constructs fresh MenuItem and
 * codec objects, so no element is reused under a second parent, and as WPF controls they must be
 * created on the UI thread.
 */
using System.Windows;
using System.Windows.Controls;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// Top-level entry whose header is the family name passed in. It holds no codec itself.
    /// </summary>
    public class ParentMenuItem : MenuItem
    {
        public ParentMenuItem(string name)
        {
            Header = name;
        }
    }

    /// <summary>
    /// Leaf entry that ties a displayed codec name to the codec object it stands for.
    /// </summary>
    public class ChildCodecMenuItem : MenuItem
    {
        /// <summary>
        /// The determined Encoding Codec for the selected tier
        /// </summary>
        public ICodec Codec { get; private set; }

        /// <summary>
        /// The header is read from codec.Name once, at construction, and is not refreshed later. A
        /// null codec throws here when Name is read.
        /// </summary>
        public ChildCodecMenuItem(ICodec codec)
        {
            Header = codec.Name;
            // Because the setter is private, the codec assigned here stays fixed for the item's
            // lifetime.
            this.Codec = codec;
        }
    }

    /// <summary>
    /// Methods to support the UI selection of media encoding codec tiers.
    /// </summary>
    public static class TierHelper
    {
        /// <summary>
        /// The order of the Items.Add calls is the order in which the entries appear in the
        /// submenu.
        /// </summary>
        public static ParentMenuItem CreateAvcIntraCodecOptions()
        {
            var avcIntraMenu = new ParentMenuItem("AVC-Intra");
            avcIntraMenu.Items.Add(new ChildCodecMenuItem(new AvcIntra100Codec()));
            avcIntraMenu.Items.Add(new ChildCodecMenuItem(new AvcIntra50Codec()));
            return avcIntraMenu;
        }

        public static ParentMenuItem CreateImxCodecOptions()
        {
            var imxMenu = new ParentMenuItem("IMX");
            imxMenu.Items.Add(new ChildCodecMenuItem(new Imx30()));
            imxMenu.Items.Add(new ChildCodecMenuItem(new Imx40()));
            imxMenu.Items.Add(new ChildCodecMenuItem(new Imx50()));
            return imxMenu;
        }

        public static ParentMenuItem CreateXavcCodecOptions()
        {
            var xavc = new ParentMenuItem("XAVC");
            xavc.Items.Add(new ChildCodecMenuItem(new XavcLgopCodec()));
            xavc.Items.Add(new ChildCodecMenuItem(new XavcIntra300CBG()));
            xavc.Items.Add(new ChildCodecMenuItem(new XavcIntra480CBG()));
            xavc.Items.Add(new ChildCodecMenuItem(new XavcIntra300VBR()));
            xavc.Items.Add(new ChildCodecMenuItem(new XavcIntra480VBR()));
            xavc.Items.Add(new ChildCodecMenuItem(new XavcIntra100HD()));
            return xavc;
        }

        public static ParentMenuItem CreateAvidProxyCodecOptions()
        {
            var avidProxyMenu = new ParentMenuItem("Avid Proxy");
            // Unlike the other families, these two entries use the general Codec type, built from
            // an encoding kind and that kind's ToFriendlyString text, rather than a dedicated
            // codec class.
            avidProxyMenu.Items.Add(new ChildCodecMenuItem(new Codec(ValvaVik.Media.MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50, ValvaVik.Media.MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50.ToFriendlyString())));
            avidProxyMenu.Items.Add(new ChildCodecMenuItem(new Codec(ValvaVik.Media.MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50, ValvaVik.Media.MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50.ToFriendlyString())));
            return avidProxyMenu;
        }

        public static ParentMenuItem CreateDnxHdCodecOptions()
        {
            var dnxhd = new ParentMenuItem("DNxHD");
            dnxhd.Items.Add(new ChildCodecMenuItem(new Dnxhd_444_440XCodec()));
            dnxhd.Items.Add(new ChildCodecMenuItem(new Dnxhd220XCodec()));
            dnxhd.Items.Add(new ChildCodecMenuItem(new Dnxhd220Codec()));
            dnxhd.Items.Add(new ChildCodecMenuItem(new Dnxhd145Codec()));
            dnxhd.Items.Add(new ChildCodecMenuItem(new Dnxhd36Codec()));
            return dnxhd;
        }

        /// <summary>
        /// A family with a single codec still gets its own parent entry, so the rewrap codec sits
        /// one level down like the others. The same holds for WebProxy/VOD and Uncompressed.
        /// </summary>
        public static ParentMenuItem CreateRewrapOptions()
        {
            var rewrap = new ParentMenuItem("Rewrap");
            rewrap.Items.Add(new ChildCodecMenuItem(new RewrapCodec()));
            return rewrap;
        }

        public static ParentMenuItem CreateDnxHrCodecOptions()
        {
            var dnxhdHr = new ParentMenuItem("DNxHR");
            dnxhdHr.Items.Add(new ChildCodecMenuItem(new Dnxhr444Codec()));
            dnxhdHr.Items.Add(new ChildCodecMenuItem(new DnxhrHqxCodec()));
            dnxhdHr.Items.Add(new ChildCodecMenuItem(new DnxhrHqCodec()));
            dnxhdHr.Items.Add(new ChildCodecMenuItem(new DnxhrSqCodec()));
            dnxhdHr.Items.Add(new ChildCodecMenuItem(new DnxhrLbCodec()));
            dnxhdHr.Items.Add(new ChildCodecMenuItem(new DnxhrLbCustomCodec()));
            return dnxhdHr;
        }

        public static ParentMenuItem CreateProResCodecOptions()
        {
            var prores = new ParentMenuItem("ProRes");
            prores.Items.Add(new ChildCodecMenuItem(new ProRes422()));
            prores.Items.Add(new ChildCodecMenuItem(new ProRes422HQ()));
            prores.Items.Add(new ChildCodecMenuItem(new ProRes422LT()));
            // LT and Proxy each appear twice, with their 1920x1080 variant class listed right
            // after the base entry.
            prores.Items.Add(new ChildCodecMenuItem(new ProRes422LT_1920x1080()));
            prores.Items.Add(new ChildCodecMenuItem(new ProRes422Proxy()));
            prores.Items.Add(new ChildCodecMenuItem(new ProRes422Proxy_1920x1080()));
            prores.Items.Add(new ChildCodecMenuItem(new ProRes4444()));
            prores.Items.Add(new ChildCodecMenuItem(new ProRes4444XQ()));
            return prores;
        }

        public static ParentMenuItem CreateWebProxyCodecOptions()
        {
            var webProxy = new ParentMenuItem("WebProxy/VOD");
            webProxy.Items.Add(new ChildCodecMenuItem(new WebProxyCodec()));
            return webProxy;
        }

        public static ParentMenuItem CreateXdcamCodecOptions()
        {
            var xdcam = new ParentMenuItem("XDCAM");
            xdcam.Items.Add(new ChildCodecMenuItem(new Xdcam17Codec()));
            xdcam.Items.Add(new ChildCodecMenuItem(new Xdcam35Codec()));
            xdcam.Items.Add(new ChildCodecMenuItem(new Xdcamhd422Codec()));
            return xdcam;
        }

        public static ParentMenuItem CreateUncompressedCodecOptions()
        {
            var uncompressedMenu = new ParentMenuItem("Uncompressed");
            uncompressedMenu.Items.Add(new ChildCodecMenuItem(new UncompressedCodec()));
            return uncompressedMenu;
        }
        
        /// <summary>
        /// Tier 1 is listed before tier 2 under a single heading.
        /// </summary>
        public static ParentMenuItem CreateCompressedTierCodecOptions()
        {
            var compressedMenu = new ParentMenuItem("Compressed Tiers");
            compressedMenu.Items.Add(new ChildCodecMenuItem(new CompressedTier1()));
            compressedMenu.Items.Add(new ChildCodecMenuItem(new CompressedTier2()));
            return compressedMenu;
        }
    }
}
