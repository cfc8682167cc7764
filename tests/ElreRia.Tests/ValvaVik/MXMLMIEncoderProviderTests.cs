/*
 * Checks that the encoder provider's load_target picks a configurator class from the target kind,
 * and that the Avid target's destination and tape name setters can be called one after the other
 * without failing.
 */
using System;
using ValvaVik.Media;
using Xunit;

namespace ElreRia.Tests.ValvaVik
{
    public class MXMLMIEncoderProviderTests
    {
        /// <summary>
        /// Each row pairs a kind with the exact class expected. The two MOV kinds share one
        /// configurator class, and so do the two MPEG-DASH kinds, so those pairs must stay mapped
        /// together.
        /// </summary>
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
            // IsType demands the exact runtime type, so a subclass of the expected configurator
            // would fail this check.
            Assert.IsType(configurator, new MXMLMIEncoderProvider().load_target(kind, true));
        }

        [Fact]
        public void AvidTarget_TakesADestinationWithAnAafFolder()
        {
            // This load_target overload also takes a name. The cast to the Avid interface throws
            // InvalidCastException before any setter runs if another type comes back.
            var avid = (MIAMTTargetConfigurator)new MXMLMIEncoderProvider().load_target(MTargetKind.TargetKind_AvidOPAtom, "avid", false);

            // This overload hands on to the five-argument one; calling itself, it ended the process.
            avid.destination_info("/media/out", "clip", "/media/aaf");
            // There are no asserts here: the test passes as long as both calls return without
            // throwing.
            avid.tape_name("TAPE01");
        }
    }
}
