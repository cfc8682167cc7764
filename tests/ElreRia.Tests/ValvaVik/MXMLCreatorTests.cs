/*
 * Checks that MXMLCreator collects clip settings through its calls and writes them as XML when
 * save runs. The output goes to a uniquely named temp file that is deleted after each test. The
 * saved root holds one element per setting, with booleans written as lowercase true or false. The
 * start timecode is written as its label with the frame count in an attribute.
 */
using System;
using System.IO;
using System.Xml.Linq;
using ValvaVik.Media;
using Xunit;

namespace ElreRia.Tests.ValvaVik
{
    public class MXMLCreatorTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void Save_WritesTheSettingsToTheFile()
        {
            using (var creator = new MXMLCreator(_path))
            {
                creator.preserve_relation_in_source_id(true);
                creator.preserve_relation_in_clip_id(false);
                creator.ignore_field_phase_in_timecode();
                creator.update_duration(1500);
                // Rate 30, frame 1800, drop frame: this is saved as 00:01:00;02, matching the
                // label MTimecode gives for that count.
                creator.override_start_timecode(30, 1800, true);
                creator.save();
            }

            XElement metadata = XDocument.Load(_path).Root;
            Assert.Equal("true", metadata.Element("PreserveRelationInSourceId").Value);
            Assert.Equal("false", metadata.Element("PreserveRelationInClipId").Value);
            Assert.Equal("true", metadata.Element("IgnoreFieldPhaseInTimecode").Value);
            Assert.Equal("1500", metadata.Element("Duration").Value);
            XElement start = metadata.Element("StartTimecode");
            Assert.Equal("00:01:00;02", start.Value);
            Assert.Equal("1800", start.Attribute("FrameCount").Value);
        }

        [Fact]
        public void AfterDispose_CallsThrowObjectDisposed()
        {
            var creator = new MXMLCreator(_path);
            creator.Dispose();

            Assert.Throws<ObjectDisposedException>(() => creator.update_duration(1));
            Assert.Throws<ObjectDisposedException>(() => creator.save());
            // Constructing and disposing without calling save leaves no file at the path.
            Assert.False(File.Exists(_path));
        }
    }
}
