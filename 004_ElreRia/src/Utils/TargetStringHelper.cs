using ValvaVik.Media;
using ElreRia.Model;

namespace ElreRia.Utils
{
    /// <summary>
    /// Defines UI strings for target kinds.
    /// </summary>
    public static class TargetStringHelper
    {
        public const string LabelMovReferenceFiles = "MOV Ref Files";
        public const string LabelF4V = "F4V";
        public const string LabelAvidOpAtom = "Avid OPAtom";
        public const string LabelIsmv = "ISMV";
        public const string LabelLiveStream = "LiveStream";
        public const string LabelJpeg = "JPEG";
        public const string LabelMxfOp1A = "MXF OP1a";
        public const string LabelM3U8 = "M3U8";
        public const string LabelMov = "MOV";
        public const string LabelMp4 = "MP4";
        public const string LabelMpegDash = "MPEG-DASH";
        public const string LabelMpegDashLive = "MPEG-DASH Live";
        public const string LabelInvalid = "Invalid";

        /// <summary>
        /// True only for the exact labels below. LabelInvalid is deliberately absent, so a
        /// "Invalid" string is not treated as a target name. Comparison is case-sensitive.
        /// </summary>
        public static bool IsTargetKindName(string name)
        {
            return !string.IsNullOrEmpty(name) && (name == LabelMovReferenceFiles ||
                   name == LabelF4V ||
                   name == LabelAvidOpAtom ||
                   name == LabelIsmv ||
                   name == LabelLiveStream ||
                   name == LabelJpeg ||
                   name == LabelMxfOp1A ||
                   name == LabelM3U8 ||
                   name == LabelMov ||
                   name == LabelMp4 ||
                   name == LabelMpegDash ||
                   name == LabelMpegDashLive);
        }

        /// <summary>
        /// Any kind without a label, including values outside the enum, maps to LabelInvalid rather
        /// than throwing.
        /// </summary>
        public static string ToFriendlyString(this MTargetKind me)
        {
            switch (me)
            {
                case MTargetKind.MovReferenceFiles:
                    return LabelMovReferenceFiles;
                case MTargetKind.F4v:
                    return LabelF4V;
                case MTargetKind.Avid:
                    return LabelAvidOpAtom;
                case MTargetKind.Ismv:
                    return LabelIsmv;
                case MTargetKind.Jpeg:
                    return LabelJpeg;
                case MTargetKind.Mxf:
                    return LabelMxfOp1A;
                case MTargetKind.M3u8Ts:
                    return LabelM3U8;
                case MTargetKind.Mov:
                    return LabelMov;
                case MTargetKind.Mp4:
                    return LabelMp4;
                case MTargetKind.MpdDash:
                    return LabelMpegDash;
                case MTargetKind.MpdDashLive:
                    return LabelMpegDashLive;
                default:
                    return LabelInvalid;
            }
        }

        /// <summary>
        /// Not a strict inverse of ToFriendlyString: "LiveStream" also maps to Ismv, and any
        /// unknown, null or "Invalid" string falls back to Avid. Round-tripping an unlabelled kind
        /// therefore yields Avid.
        /// </summary>
        public static MTargetKind GetMTargetKind(string state)
        {
            switch (state)
            {
                case LabelMovReferenceFiles:
                    return MTargetKind.MovReferenceFiles;
                case LabelMov:
                    return MTargetKind.Mov;
                case LabelAvidOpAtom:
                    return MTargetKind.Avid;
                case LabelF4V:
                    return MTargetKind.F4v;
                case LabelIsmv:
                case LabelLiveStream:
                    return MTargetKind.Ismv;
                case LabelJpeg:
                    return MTargetKind.Jpeg;
                case LabelM3U8:
                    return MTargetKind.M3u8Ts;
                case LabelMp4:
                    return MTargetKind.Mp4;
                case LabelMxfOp1A:
                    return MTargetKind.Mxf;
                case LabelMpegDash:
                    return MTargetKind.MpdDash;
                case LabelMpegDashLive:
                    return MTargetKind.MpdDashLive;
                default:
                    return MTargetKind.Avid;
            }
        }
    }
}
