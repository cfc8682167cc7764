/*
 * Selects between the in timecode, the out timecode and the clip duration.
 */
namespace ElreRia.Model
{
    public enum TimecodeKind
    {
        InTimecode,
        OutTimecode,
        ClipDuration
    }
}
