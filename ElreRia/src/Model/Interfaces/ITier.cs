/*
 * One encoding tier of a record profile: encoding kind and kind name, video and audio parameters
 * kept as strings, device preset name, video encoding profile, burn-in timecode option and audio
 * mapping. It always belongs to a record profile, because RecordProfileId is a non-nullable Guid,
 * and it holds the targets linked to it.
 */
using System;
using System.Collections.Generic;
using ElreRia.Services.Repository;
using ValvaVik.Media;

namespace ElreRia.Model.Interfaces
{
    public interface ITier : IOrderedEntity
    {
        string Name { get; set; }
        MEncodingKind Kind { get; set; }
        string KindName { get; set; }
        string VideoBitRate { get; set; }
        string VideoComponentDepth { get; set; }
        string AudioBitRate { get; set; }
        string Width { get; set; }
        string Height { get; set; }
        string GopSize { get; set; }
        string Volume { get; set; }
        string DevicePreset { get; set; }
        MVideoEncodingProfile VideoEncodingProfile { get; set; }
        MBurnInTimecode BurnInTimecodeOption { get; set; }
        ICollection<Target> Targets { get; set; }

        Guid RecordProfileId { get; set; }
        RecordProfile RecordProfile { get; set; }


        AudioMapping AudioMapping { get; set; }
    }
}
