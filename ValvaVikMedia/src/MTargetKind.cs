/*
 * Selects the kind of target passed to load_target. The members take implicit values counting up
 * from zero, so reordering them changes their numbers.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public enum MTargetKind
{
    /// <summary>
    /// TargetKind_ISMV has the value zero, so it is the default.
    /// </summary>
    TargetKind_ISMV,
    TargetKind_FileWriter,
    TargetKind_MOV,
    TargetKind_M3U8,
    TargetKind_AvidOPAtom,
    TargetKind_JPEG,
    TargetKind_F4V,
    TargetKind_MP4,
    TargetKind_MXFOP1a,
    TargetKind_MPEGTS,
    TargetKind_MOVReferenceFiles,
    TargetKind_MPEGDash,
    TargetKind_MPEGDashLive,
    TargetKind_Nexis
}
