/*
 * Translates between MTargetKind values and the short labels shown in the UI, in both directions,
 * with one set of label constants serving both switches. Each label that ToFriendlyString
 * produces, except "Invalid", parses back to the same kind. IsTargetKindName accepts exactly those
 * labels plus "LiveStream".
 */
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
        /// <summary>
        /// No MTargetKind converts to this label. It exists only as an input that IsTargetKindName
        /// accepts and GetMTargetKind maps to ISMV.
        /// </summary>
        public const string LabelLiveStream = "LiveStream";
        public const string LabelJpeg = "JPEG";
        public const string LabelMxfOp1A = "MXF OP1a";
        public const string LabelM3U8 = "M3U8";
        public const string LabelMov = "MOV";
        public const string LabelMp4 = "MP4";
        public const string LabelMpegDash = "MPEG-DASH";
        public const string LabelMpegDashLive = "MPEG-DASH Live";
        /// <summary>
        /// ToFriendlyString returns this for any kind it does not handle. IsTargetKindName rejects
        /// it, and GetMTargetKind sends it to its default branch.
        /// </summary>
        public const string LabelInvalid = "Invalid";

        /// <summary>
        /// Comparisons are ordinal and case-sensitive, so "mov" or "MOV " returns false. Null and
        /// empty strings are rejected before any comparison.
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
        /// Extension method: for example, TargetKind_MOVReferenceFiles.ToFriendlyString() gives
        /// "MOV Ref Files". Any enum value outside the eleven listed cases gives "Invalid".
        /// </summary>
        public static string ToFriendlyString(this MTargetKind me)
        {
            switch (me)
            {
                case MTargetKind.TargetKind_MOVReferenceFiles:
                    return LabelMovReferenceFiles;
                case MTargetKind.TargetKind_F4V:
                    return LabelF4V;
                case MTargetKind.TargetKind_AvidOPAtom:
                    return LabelAvidOpAtom;
                case MTargetKind.TargetKind_ISMV:
                    return LabelIsmv;
                case MTargetKind.TargetKind_JPEG:
                    return LabelJpeg;
                case MTargetKind.TargetKind_MXFOP1a:
                    return LabelMxfOp1A;
                case MTargetKind.TargetKind_M3U8:
                    return LabelM3U8;
                case MTargetKind.TargetKind_MOV:
                    return LabelMov;
                case MTargetKind.TargetKind_MP4:
                    return LabelMp4;
                case MTargetKind.TargetKind_MPEGDash:
                    return LabelMpegDash;
                case MTargetKind.TargetKind_MPEGDashLive:
                    return LabelMpegDashLive;
                default:
                    return LabelInvalid;
            }
        }

        /// <summary>
        /// Inverse of ToFriendlyString, with exact, case-sensitive matching. A null, unrecognised
        /// or "Invalid" string falls to the default branch and yields TargetKind_AvidOPAtom, so the
        /// result alone does not distinguish a real "Avid OPAtom" label from other input.
        /// IsTargetKindName can be checked first when that distinction is needed.
        /// </summary>
        public static MTargetKind GetMTargetKind(string state)
        {
            switch (state)
            {
                case LabelMovReferenceFiles:
                    return MTargetKind.TargetKind_MOVReferenceFiles;
                case LabelMov:
                    return MTargetKind.TargetKind_MOV;
                case LabelAvidOpAtom:
                    return MTargetKind.TargetKind_AvidOPAtom;
                case LabelF4V:
                    return MTargetKind.TargetKind_F4V;
                // Two labels collapse to one kind here, so ISMV converts back to "ISMV" and never
                // to "LiveStream".
                case LabelIsmv:
                case LabelLiveStream:
                    return MTargetKind.TargetKind_ISMV;
                case LabelJpeg:
                    return MTargetKind.TargetKind_JPEG;
                case LabelM3U8:
                    return MTargetKind.TargetKind_M3U8;
                case LabelMp4:
                    return MTargetKind.TargetKind_MP4;
                case LabelMxfOp1A:
                    return MTargetKind.TargetKind_MXFOP1a;
                case LabelMpegDash:
                    return MTargetKind.TargetKind_MPEGDash;
                case LabelMpegDashLive:
                    return MTargetKind.TargetKind_MPEGDashLive;
                default:
                    return MTargetKind.TargetKind_AvidOPAtom;
            }
        }
    }
}
