/*
 * Two extension methods, one for each enum, each a single switch from value to text. The type
 * names are used only for display. The separator strings are the characters a built name actually
 * contains, so changing one of them changes every name made with that separator.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// Display strings of the naming element types and separators. A separator's string is the
    /// character it puts into a name.
    /// </summary>
    public static class MetadataStringHelper
    {
        public static string ToFriendlyString(this MetadataType me)
        {
            // A type without a case shows its enum member name unchanged. GenericLabel has a case
            // because its shown text, "Label", differs from its member name.
            switch (me)
            {
                case MetadataType.CodecName:
                    return "Codec Name";
                case MetadataType.WrapperName:
                    return "Wrapper Name";
                case MetadataType.RecordProfileName:
                    return "Record Profile Name";
                case MetadataType.ChannelName:
                    return "Channel Name";
                case MetadataType.AppendPath:
                    return "Append Path";
                case MetadataType.TapeName:
                    return "Tape Name";
                case MetadataType.GenericLabel:
                    return "Label";
                case MetadataType.UserCreated:
                    return "User Created";
                case MetadataType.Uuid:
                    return "UUID";
                case MetadataType.ClipStartTimecode:
                    return "Clip Start Timecode";
                case MetadataType.CameraClipName:
                    return "Camera Clip Name";
                case MetadataType.UserAssigned:
                    return "User Assigned";
                default:
                    return me.ToString();
            }
        }

        public static string ToFriendlyString(this Separator me)
        {
            switch (me)
            {
                case Separator.Underscore:
                    return "_";
                case Separator.Dot:
                    return ".";
                case Separator.Hyphen:
                    return "-";
                // The C# literal holds one backslash character, so a name built with this
                // separator gets a single \ at that point.
                case Separator.Backslash:
                    return "\\";
                // A separator without a case, including a value outside the enum, adds nothing to
                // a name. The empty string is returned here, not the member name.
                default:
                    return string.Empty;
            }
        }
    }
}
