/*
 * Tests ClipCreationHelper's building of clip configuration XML from a record profile and a
 * channel, and its parsing of the clip details the recorder reports. The profile has a proxy tier
 * at index 0 with an MP4 target and a hires tier at index 1 with MOV at 0 and Avid OPAtom at 1.
 * The Avid OPAtom target is the one with an Interplay server. The configuration's out actions
 * point at targets by tier and target index, and those indexes are looked up in the parsed
 * details. Validation mode and a configuration that cannot be built are checked too.
 */
using System.Linq;
using System.Xml.Linq;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Tests.Services;
using ElreRia.Utils;
using ValvaVik.Media;
using Xunit;

namespace ElreRia.Tests.Utils
{
    public class ClipCreationHelperTests
    {
        private readonly FakeChannelCounterRepository _counters = new FakeChannelCounterRepository();
        /// <summary>
        /// The tape name, channel number and server address reappear in the XML and in the check-in
        /// action.
        /// </summary>
        private readonly Channel _channel = new Channel { Name = "CAM1", ChannelNumber = "2", TapeName = "TAPE", Server = new Server { ServerAddress = "recorder-host" } };
        private readonly RecordProfile _profile = new RecordProfile { Name = "HD" };
        private readonly Tier _proxyTier = new Tier { Index = 0, Name = "Proxy", Kind = MEncodingKind.EncodingKind_H264Streaming };
        private readonly Tier _hiresTier = new Tier { Index = 1, Name = "Hires", Kind = MEncodingKind.EncodingKind_DNxHD };
        private readonly Target _movTarget = new Target(MTargetKind.TargetKind_MOV, "MOV", true) { Index = 0 };
        /// <summary>
        /// A growing target on a storage path with an append path, plus an Interplay server and an
        /// AAF append path used for the check-in.
        /// </summary>
        private readonly Target _avidTarget = new Target(MTargetKind.TargetKind_AvidOPAtom, "Avid OPAtom", true)
        {
            Index = 1,
            IsGrowing = true,
            Storage = new Storage { FullPath = "\\\\storage\\media" },
            AppendPath = "news",
            IsStorageAppendPathOnlySelected = true,
            AafInterplayServer = new InterplayServer { Server = "interplay-host", Workgroup = "WG", BaseFolder = "Projects", Username = "editor" },
            AafAppendPath = "Show",
            IsAafAppendPathOnlySelected = true
        };

        public ClipCreationHelperTests()
        {
            // Added out of order: the configuration follows Index, not the order of the lists.
            _hiresTier.Targets.Add(_avidTarget);
            _hiresTier.Targets.Add(_movTarget);
            _profile.Tiers.Add(_hiresTier);
            _profile.Tiers.Add(_proxyTier);
            // Added last, to a tier added second, so neither list order matches the index order.
            _proxyTier.Targets.Add(new Target(MTargetKind.TargetKind_MP4, "MP4", true));
        }

        [Fact]
        public void Configuration_ListsTiersAndTargetsInIndexOrder_AndItsCheckInActionFindsTheAafInTheClipDetails()
        {
            // The out parameter receives the check-in actions built alongside the XML.
            var xml = ClipCreationHelper.CreateClipConfigurationXml(_profile, _channel, _counters, new MresTimecode(25, 900000, false), out var actions);

            var encodings = XDocument.Parse(xml).Root.Elements("Encoding").ToList();
            // Encoding Id attributes hold the tiers' Ids, proxy first because its Index is 0.
            Assert.Equal(new[] { _proxyTier.Id.ToString(), _hiresTier.Id.ToString() }, encodings.Select(x => (string)x.Attribute("Id")));
            Assert.Equal(new[] { "TargetKind_MOV", "TargetKind_AvidOPAtom" }, encodings[1].Elements("Target").Select(x => (string)x.Attribute("Kind")));
            // The folder is the storage path joined with the append path: \\storage\media plus
            // news gives \\storage\media\news.
            Assert.Equal("\\\\storage\\media\\news", (string)encodings[1].Elements("Target").Last().Element("Destination").Attribute("Folder"));
            Assert.Equal("TAPE", (string)XDocument.Parse(xml).Root.Element("TapeName"));

            // Exactly one action results, for the Avid target.
            var action = Assert.Single(actions);
            // Hires tier index 1 and Avid target index 1.
            Assert.Equal((1, 1), (action.TierIndex, action.TargetIndex));
            Assert.Equal("interplay://WG/Projects/Show", action.InterplayDestinationUri);
            // The recorder's address and channel number come from the channel, and the Interplay
            // host and user from the target's server.
            Assert.Equal(("recorder-host", "2", "interplay-host", "editor"), (action.MResServerAddress, action.MResChannelNumber, action.InterplayServerAddress, action.InterplayUsername));
            Assert.True(action.IsGrowing);

            // The recorder reports the clip's encodings and targets in the order it was configured with.
            var details = ClipCreationHelper.ParseClipDetailsXml(
                "<ClipDetails Id='clip-1' Name='CAM1_001'>" +
                "<Encoding Id='0' Kind='EncodingKind_H264Streaming'><Target Id='0' Kind='TargetKind_MP4' State='running' Mandatory='true'/></Encoding>" +
                "<Encoding Id='1' Kind='EncodingKind_DNxHD'>" +
                "<Target Id='0' Kind='TargetKind_MOV' State='running' Mandatory='true'><File Path='m.mov' Kind='mov' Type='video'/></Target>" +
                "<Target Id='1' Kind='TargetKind_AvidOPAtom' State='finished' Mandatory='true'>" +
                "<File Path='v.mxf' Kind='mxf' Type='video'/><File Path='CAM1_001.aaf' Kind='aaf'/></Target>" +
                "</Encoding></ClipDetails>", "Renamed");
            // The action's indexes select encoding 1 and target 1 of the details, which works
            // because the details keep the configured order.
            var targetDetails = details.EncodingDetailsCollection[action.TierIndex].TargetDetailsCollection[action.TargetIndex];

            // The name passed in replaces the Name attribute CAM1_001.
            Assert.Equal("Renamed", details.ClipName);
            // The details give only TargetKind_AvidOPAtom, and the friendly kind "Avid OPAtom" is
            // derived from it.
            Assert.Equal("Avid OPAtom", targetDetails.FriendlyKind);
            Assert.Equal("finished", targetDetails.State);
            // The AAF file is found among the target's files by its kind.
            Assert.Equal("CAM1_001.aaf", targetDetails.FileDetailsCollection.Single(x => x.Kind == "aaf").FullPath);
        }

        [Fact]
        public void ValidationConfiguration_HandsOutNoCheckInActions()
        {
            // The trailing true asks for a validation configuration.
            var xml = ClipCreationHelper.CreateClipConfigurationXml(_profile, _channel, _counters, new MresTimecode(30, false), out var actions, true);

            Assert.NotEmpty(xml);
            // A validation configuration has no StartTimecode element.
            Assert.Null(XDocument.Parse(xml).Root.Element("StartTimecode"));
            // No check-in actions come back in validation mode, although the profile still has its
            // Interplay target.
            Assert.Empty(actions);
        }

        [Fact]
        public void Configuration_ThatCannotBeBuilt_IsEmpty()
        {
            // The folder naming names the codec, but this target belongs to no tier.
            var folderNaming = new FolderNaming();
            folderNaming.MetadataElements.Add(new FolderElement { MetadataType = MetadataType.CodecName });
            // The MOV target is given a storage and the codec-naming folder rule.
            _movTarget.Storage = new Storage { FullPath = "D:\\media" };
            _movTarget.StorageFolderNaming = folderNaming;

            // A null start timecode is passed here.
            var xml = ClipCreationHelper.CreateClipConfigurationXml(_profile, _channel, _counters, null, out var actions);

            // Failure shows as an empty string and no actions, not as an exception.
            Assert.Equal("", xml);
            Assert.Empty(actions);
        }
    }
}
