/*
 * Carries one tier of a record profile: its encoding kind, video and audio settings, burn-in
 * timecode option and audio mapping, with a required RecordProfileId and the list of its targets.
 */
using System;
using System.Collections.Generic;
using ValvaVik.Media;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a tier, linked to its record profile by RecordProfileId; its targets travel as TargetDtos.
    /// </summary>
    public class TierDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public MEncodingKind Kind { get; set; }
        public string KindName { get; set; }
        /// <summary>
        /// Rates and sizes such as VideoBitRate, Width and Height are strings rather than numbers,
        /// so this class does no parsing or range check on them.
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
        public AudioMapping AudioMapping { get; set; }
        public Guid RecordProfileId { get; set; }
        public RecordProfileDto RecordProfile { get; set; }
        public List<TargetDto> Targets { get; set; }
    }
}
