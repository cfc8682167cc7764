/*
 * Holds one encoding of a record profile: codec settings kept as strings and enums, the targets it
 * writes to, and its audio mapping, with RecordProfileId tying it to the profile that owns it.
 */
using System;
using System.Collections.Generic;
using ElreRia.Model.Interfaces;
using ValvaVik.Media;

namespace ElreRia.Model
{
    /// <summary>
    /// One encoding of a record profile, with its codec settings and its targets.
    /// </summary>
    public class Tier : ReorderableEntity, ITier
    {
        public Tier()
        {
            // Both collections are created here, so a newly built tier has an empty target list
            // and its own audio mapping instead of null references.
            Targets = new List<Target>();
            AudioMapping = new AudioMapping();
        }

        public string Name { get; set; }
        public MEncodingKind Kind { get; set; }
        public string KindName { get; set; }
        /// <summary>
        /// Bit rates, sizes, GOP size and volume are plain text, so no format or range is checked
        /// on this type.
        /// </summary>
        public string VideoBitRate { get; set; }
        public string VideoComponentDepth { get; set; }
        public string AudioBitRate { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string GopSize { get; set; }
        public string Volume { get; set; }
        public string DevicePreset { get; set; }
        public MVideoEncodingProfile VideoEncodingProfile { get; set; }
        public MBurnInTimecode BurnInTimecodeOption { get; set; }
        public virtual ICollection<Target> Targets { get; set; }
        public Guid RecordProfileId { get; set; }
        public virtual RecordProfile RecordProfile { get; set; }
        public AudioMapping AudioMapping { get; set; }
    }
}
