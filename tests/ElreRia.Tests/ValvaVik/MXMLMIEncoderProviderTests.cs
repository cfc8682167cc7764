using System;
using ValvaVik.Media;
using ValvaVik.Memory;
using Xunit;

namespace ElreRia.Tests.ValvaVik
{
    public class MXMLMIEncoderProviderTests
    {
        [Theory]
        [InlineData(MTargetKind.TargetKind_ISMV, typeof(MXMLMIISMVTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_FileWriter, typeof(MXMLMIFileWriterTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MOV, typeof(MXMLMIMOVTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_M3U8, typeof(MXMLMIM3U8TargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_AvidOPAtom, typeof(MXMLMIAMTTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_JPEG, typeof(MXMLMIJPEGTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_F4V, typeof(MXMLMIF4VTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MP4, typeof(MXMLMIMP4TargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MXFOP1a, typeof(MXMLMIMXFOP1aTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MPEGTS, typeof(MXMLMIMPEGTSTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MOVReferenceFiles, typeof(MXMLMIMOVTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MPEGDash, typeof(MXMLMIDashTargetConfigurator))]
        [InlineData(MTargetKind.TargetKind_MPEGDashLive, typeof(MXMLMIDashTargetConfigurator))]
        public void LoadTarget_HandsBackTheConfiguratorOfTheKind(MTargetKind kind, Type configurator)
        {
            Assert.IsType(configurator, new MXMLMIEncoderProvider().load_target(kind, true));
        }

        [Fact]
        public unsafe void LoadTarget_HandsBackTheSameConfiguredTargetForTheSameId()
        {
            var native = new EncoderProviderState();
            EncoderProvider* pointer = NativeObject.New<EncoderProvider>(native);
            var provider = new MXMLMIEncoderProvider(pointer);
            var ismv = (MIISMVTargetConfigurator)provider.load_target(MTargetKind.TargetKind_ISMV, "live", true);
            ismv.destination_info("/media/out", "clip");
            ismv.publishing_point("channel1");
            ismv.aspera_endpoint("transfer", "33001", "incoming", "clip");
            provider.load_target(MTargetKind.TargetKind_ISMV, "live", false);
            provider.load_target(MTargetKind.TargetKind_ISMV, "other", true);

            TargetConfiguratorState state = NativeObject.State<TargetConfiguratorState>(native.Target<ISMVTargetConfigurator>(MTargetKind.TargetKind_ISMV, "live", false));
            Assert.Equal(new[] { "/media/out", "clip", "channel1", "transfer", "33001" },
                new[] { state.FolderLocation, state.Basename, state.PublishingPoint, state.AsperaHost, state.AsperaPort });
            Assert.False(state.Mandatory);
            Assert.Null(NativeObject.State<TargetConfiguratorState>(native.Target<ISMVTargetConfigurator>(MTargetKind.TargetKind_ISMV, "other", true)).FolderLocation);
            EncoderProviderState.Delete(pointer);
        }

        [Fact]
        public unsafe void AvidDestinationWithAafFolder_IsNotGrowingAndCappedAtSixHours()
        {
            var state = new TargetConfiguratorState(MTargetKind.TargetKind_AvidOPAtom, "");
            AMTTargetConfigurator* pointer = NativeObject.New<AMTTargetConfigurator>(state);

            new MXMLMIAMTTargetConfigurator(pointer).destination_info("/media/out", "clip", "/media/aaf");

            Assert.Equal(new[] { "/media/out", "/media/aaf" }, new[] { state.FolderLocation, state.AafFolder });
            Assert.False(state.Growing);
            Assert.Equal(6.0F, state.MaxDurationInHours);
            NativeObject.Delete(pointer);
        }

        [Fact]
        public void AudioAndVideo_HandBackWhatWasSet()
        {
            var provider = new MXMLMIEncoderProvider();
            MIAudioConfigurator audio = provider.audio_configurator();
            MIVideoConfigurator video = provider.video_configurator();
            audio.volume(-6);
            audio.bit_rate(192000);
            audio.channel_layout(MAudioChannelLayout.Stereo);
            video.resolution(1920, 1080);
            video.gop_size(50);
            video.profile(MVideoEncodingProfile.High);
            video.burn_in_timecode(MBurnInTimecode.Lower);

            audio = provider.audio_configurator();
            video = provider.video_configurator();
            Assert.Equal(new[] { -6, 192000 }, new[] { audio.volume(), audio.bit_rate() });
            Assert.Equal(MAudioChannelLayout.Stereo, audio.channel_layout());
            Assert.Equal(new[] { 1920U, 1080U, 50U }, new[] { video.width(), video.height(), video.gop_size() });
            Assert.Equal(MVideoEncodingProfile.High, video.profile());
            Assert.Equal(MBurnInTimecode.Lower, video.burn_in_timecode());
        }
    }
}
