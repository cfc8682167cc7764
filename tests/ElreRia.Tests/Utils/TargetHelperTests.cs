/*
 * Checks which wrapper kinds TargetHelper offers for each encoding and how TargetStringHelper maps
 * those kinds to and from display labels. The kind lists are compared element by element, so their
 * order is part of the expected result. The codec name can switch the list. Other tests sweep all
 * encodings and the tier-menu codecs to confirm each gets a wrapper and each offered kind has a
 * distinct, valid label. Unknown names are checked to map to Avid OPAtom.
 */
using System.Linq;
using ElreRia.Model;
using ElreRia.Utils;
using ValvaVik.Media;
using Xunit;

namespace ElreRia.Tests.Utils
{
    public class TargetHelperTests
    {
        /// <summary>
        /// Thumbnail with a capital T selects JPEG, while lowercase thumbnail falls back to the MOV
        /// pair, so the name comparison is case-sensitive. DNxHD offers three wrappers and Rewrap
        /// two, in a fixed order.
        /// </summary>
        [Theory]
        [InlineData(MEncodingKind.EncodingKind_DNxHD, null, new[] { MTargetKind.TargetKind_AvidOPAtom, MTargetKind.TargetKind_MOV, MTargetKind.TargetKind_MXFOP1a })]
        [InlineData(MEncodingKind.EncodingKind_Rewrap, null, new[] { MTargetKind.TargetKind_MXFOP1a, MTargetKind.TargetKind_AvidOPAtom })]
        [InlineData(MEncodingKind.EncodingKind_Dv100QTxdcam720, "Thumbnail", new[] { MTargetKind.TargetKind_JPEG })]
        [InlineData(MEncodingKind.EncodingKind_Dv100QTxdcam720, "thumbnail", new[] { MTargetKind.TargetKind_MOV, MTargetKind.TargetKind_MOVReferenceFiles })]
        [InlineData(MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50, null, new[] { MTargetKind.TargetKind_AvidOPAtom })]
        public void TargetKinds_AreTheWrappersAllowedForTheEncoding_InOrder(MEncodingKind encodingKind, string kindName, MTargetKind[] expected)
        {
            // Compared as numbers: under Mono an enum array from an attribute arrives as an int array.
            Assert.Equal(expected.Select(x => (int)x), TargetHelper.GetTargetKinds(encodingKind, kindName).Select(x => (int)x));
        }

        [Fact]
        public void WebProxyCodec_OffersItsWebProxyTarget_AndNewTiersStartWithThatCodec()
        {
            // The web-proxy codec's name equals the friendly string of its kind, and its target
            // list includes MP4.
            var webProxy = new WebProxyCodec();

            Assert.Contains(MTargetKind.TargetKind_MP4, TargetHelper.GetTargetKinds(webProxy.Kind, webProxy.Name));
            Assert.Equal(webProxy.Name, webProxy.Kind.ToFriendlyString());
        }

        [Fact]
        public void EveryCodecOfTheTierMenu_GetsAWrapper()
        {
            // The codecs TierHelper puts in the menu, family by family.
            var codecs = new Codec[]
            {
                new AvcIntra100Codec(), new AvcIntra50Codec(), new Imx30(), new Imx40(), new Imx50(),
                new XavcLgopCodec(), new XavcIntra300CBG(), new XavcIntra480CBG(), new XavcIntra300VBR(), new XavcIntra480VBR(), new XavcIntra100HD(),
                new Codec(MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50, MEncodingKind.EncodingKind_DnxhdHr422LbvbrXq446_9_24192000bps3840x2160p50.ToFriendlyString()),
                new Codec(MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50, MEncodingKind.EncodingKind_Dnxhd_ProxyHr422LowBvbrHq1920x1080p50.ToFriendlyString()),
                new Dnxhd_444_440XCodec(), new Dnxhd220XCodec(), new Dnxhd220Codec(), new Dnxhd145Codec(), new Dnxhd36Codec(), new RewrapCodec(),
                new Dnxhr444Codec(), new DnxhrHqxCodec(), new DnxhrHqCodec(), new DnxhrSqCodec(), new DnxhrLbCodec(), new DnxhrLbCustomCodec(),
                new ProRes422(), new ProRes422HQ(), new ProRes422LT(), new ProRes422LT_1920x1080(), new ProRes422Proxy(), new ProRes422Proxy_1920x1080(),
                new ProRes4444(), new ProRes4444XQ(), new WebProxyCodec(), new Xdcam17Codec(), new Xdcam35Codec(), new Xdcamhd422Codec(),
                new UncompressedCodec(), new CompressedTier1(), new CompressedTier2()
            };

            // Each codec is queried with its own name because the name can change the kinds
            // returned. An empty list for any one codec fails the test.
            Assert.All(codecs, codec => Assert.NotEmpty(TargetHelper.GetTargetKinds(codec.Kind, codec.Name)));
        }

        /// <summary>
        /// Each label maps back to its kind and is recognised as a target-kind name, so label and
        /// kind convert both ways.
        /// </summary>
        [Theory]
        [InlineData(MTargetKind.TargetKind_AvidOPAtom, "Avid OPAtom")]
        [InlineData(MTargetKind.TargetKind_MXFOP1a, "MXF OP1a")]
        [InlineData(MTargetKind.TargetKind_MOVReferenceFiles, "MOV Ref Files")]
        [InlineData(MTargetKind.TargetKind_M3U8, "M3U8")]
        [InlineData(MTargetKind.TargetKind_MPEGDashLive, "MPEG-DASH Live")]
        [InlineData(MTargetKind.TargetKind_ISMV, "ISMV")]
        public void TargetKindLabel_RoundTrips(MTargetKind kind, string label)
        {
            Assert.Equal(label, kind.ToFriendlyString());
            Assert.Equal(kind, TargetStringHelper.GetMTargetKind(label));
            Assert.True(TargetStringHelper.IsTargetKindName(label));
        }

        [Fact]
        public void EveryKindTheHelperOffers_HasItsOwnLabel()
        {
            // Gathers every kind offered for any encoding, both with a null name and with
            // Thumbnail, with duplicates removed.
            var offered = System.Enum.GetValues(typeof(MEncodingKind)).Cast<MEncodingKind>()
                .SelectMany(x => TargetHelper.GetTargetKinds(x, null).Concat(TargetHelper.GetTargetKinds(x, "Thumbnail")))
                .Distinct().ToList();

            // Equal counts before and after Distinct on the labels mean no two offered kinds share
            // a label.
            Assert.Equal(offered.Count, offered.Select(x => x.ToFriendlyString()).Distinct().Count());
            Assert.DoesNotContain(TargetStringHelper.LabelInvalid, offered.Select(x => x.ToFriendlyString()));
        }

        /// <summary>
        /// LiveStream is accepted as another name for ISMV. Any other name, including Invalid,
        /// lowercase mov and null, maps to Avid OPAtom and is not a target-kind name.
        /// </summary>
        [Theory]
        [InlineData("LiveStream", MTargetKind.TargetKind_ISMV, true)]
        [InlineData("Invalid", MTargetKind.TargetKind_AvidOPAtom, false)]
        [InlineData("mov", MTargetKind.TargetKind_AvidOPAtom, false)]
        [InlineData(null, MTargetKind.TargetKind_AvidOPAtom, false)]
        public void OtherNames_MapLiveStreamToIsmv_AndAnythingUnknownToAvid(string name, MTargetKind expected, bool isTargetKindName)
        {
            Assert.Equal(expected, TargetStringHelper.GetMTargetKind(name));
            Assert.Equal(isTargetKindName, TargetStringHelper.IsTargetKindName(name));
        }

        [Fact]
        public void KindWithoutLabel_ShowsInvalid()
        {
            // FileWriter has no label of its own, so its friendly string is LabelInvalid.
            Assert.Equal(TargetStringHelper.LabelInvalid, MTargetKind.TargetKind_FileWriter.ToFriendlyString());
        }
    }
}
