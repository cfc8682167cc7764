using System.Globalization;
using System.Xml.Linq;

namespace ValvaVik.Media
{
    /// <summary>
    /// What a native XMLCreator holds: the file it saves to and the metadata settings that
    /// XMLCreatorFunctions sets on it. Save writes them as an XML file.
    /// </summary>
    internal class XMLCreatorState
    {
        public XMLCreatorState(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public bool PreserveRelationInSourceId { get; set; }

        public bool PreserveRelationInClipId { get; set; }

        public bool IgnoreFieldPhaseInTimecode { get; set; }

        /// <summary>
        /// The duration in frames; null until update_duration gives one.
        /// </summary>
        public ulong? Duration { get; set; }

        /// <summary>
        /// The overriding start timecode; null until override_start_timecode gives one.
        /// </summary>
        public MTimecode StartTimecode { get; set; }

        public void Save()
        {
            XElement metadata = new XElement("Metadata",
                new XElement("PreserveRelationInSourceId", PreserveRelationInSourceId),
                new XElement("PreserveRelationInClipId", PreserveRelationInClipId),
                new XElement("IgnoreFieldPhaseInTimecode", IgnoreFieldPhaseInTimecode));
            if (Duration.HasValue)
                metadata.Add(new XElement("Duration", Duration.Value));
            if (StartTimecode != null)
                metadata.Add(new XElement("StartTimecode",
                    new XAttribute("FrameRate", StartTimecode.FrameRate),
                    new XAttribute("FrameCount", StartTimecode.FrameCount.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("DropFrame", StartTimecode.DropFrame),
                    StartTimecode.Text));

            new XDocument(metadata).Save(FileName);
        }
    }
}
