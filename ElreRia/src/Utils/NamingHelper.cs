/*
 * Builds clip file names and folder names from the ordered metadata elements of a naming by
 * turning each element into a string and joining the strings with no delimiter. Date, time and
 * clip-start-timecode elements become placeholder tokens wrapped in %X…%x or %T…%t, not real
 * values, unless the folder builder gets an actual start timecode. GetHumanReadableClipName strips
 * those markers again. Counter elements ask the channel counter repository for a value on every
 * build. Tape names merge the channel's tape-name element with its TapeName and fall back to the
 * channel name. Only the file-name builder replaces invalid characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// Holds no state. Every member is static and depends only on its arguments, the clock, new
    /// GUIDs and the counter repository passed in.
    /// </summary>
    public class NamingHelper
    {
        /// <summary>
        /// Turns a naming into one file name. When target is null, the record profile, wrapper and
        /// codec elements show their friendly type names instead of real values, so a name can be
        /// built without a target. The channel and the repository are used without null checks, so
        /// they must be set whenever channel, tape name or counter elements occur.
        /// </summary>
        public static string GetStringFromNaming<TMetadataElement>(BaseNaming<TMetadataElement> naming, IChannel channel, IChannelCounterRepository channelCounterRepository, ITarget target = null) where TMetadataElement : IMetadataElement
        {
            // avoid null reference exceptions
            if (naming == null)
            {
                // A null naming gives an empty name instead of an exception.
                return "";
            }
            var components = new List<string>();

            // iterate through MetaDataElements
            foreach (TMetadataElement metadataElement in naming.MetadataElements.OrderBy(x => x.Index))
            {
                switch (metadataElement.MetadataType)
                {
                    case MetadataType.ClipStartTimecode:
                        // No timecode exists at this point, so this overload always yields a %T…%t
                        // placeholder, or an empty string if the format is unknown.
                        components.Add(GetStartTimecodeElementToString(metadataElement));
                        break;
                    case MetadataType.RecordProfileName:
                        if (target != null)
                        {
                            // The real value is the channel's record profile name, but it is used
                            // only when a target is given. Without a target the label below is
                            // used.
                            components.Add(channel.RecordProfile.Name);
                        }
                        else
                        {
                            components.Add(MetadataType.RecordProfileName.ToFriendlyString());
                        }
                        break;
                    case MetadataType.WrapperName:
                        if (target != null)
                        {
                            components.Add(target.Name);
                        }
                        else
                        {
                            components.Add(MetadataType.WrapperName.ToFriendlyString());
                        }
                        break;
                    case MetadataType.CameraClipName:
                        // The camera clip name is never resolved here. It always stays as its
                        // friendly label.
                        components.Add(MetadataType.CameraClipName.ToFriendlyString());
                        break;
                    case MetadataType.CodecName:
                        if (target != null)
                        {
                            components.Add(target.Tier.Name);
                        }
                        else
                        {
                            components.Add(MetadataType.CodecName.ToFriendlyString());
                        }
                        break;
                    case MetadataType.ChannelName:
                        components.Add(channel.Name);
                        break;
                    case MetadataType.TapeName:
                        components.Add(GetTapeNameToString(channel, channelCounterRepository));
                        break;
                    case MetadataType.Uuid:
                        // Gives each call a fresh GUID, so two builds of the same naming never
                        // produce the same name when it contains a Uuid element.
                        components.Add(GetGuidToString());
                        break;
                    case MetadataType.Date:
                        components.Add(GetDateElementToString(metadataElement.Value));
                        break;
                    case MetadataType.Time:
                        components.Add(GetTimeElementToString(metadataElement));
                        break;
                    // Separator elements add their Value verbatim. They are the only source of
                    // delimiters, because the join below inserts none.
                    case var metadataType when metadataType == MetadataType.Separator:
                        components.Add(metadataElement.Value);
                        break;
                    default:
                        // For any other type, a Fixed element gives Name + separator + Value. A
                        // Counter element gives Name + separator + the next counter number. Any
                        // other value type gives the raw Value.
                        if (metadataElement.MetadataValueType == MetadataValueType.Fixed)
                        {
                            components.Add(GetMetadataElementFixedValue(metadataElement));
                        }
                        else if (metadataElement.MetadataValueType == MetadataValueType.Counter)
                        {
                            // Each Counter element makes its own repository request, so a naming
                            // with two counter elements asks for two values per build.
                            string numberValue = GetNextValueForChannelCounter(channel, metadataElement.KeyValueMetadata,
                                channelCounterRepository);
                            components.Add(GetMetadataElementCounterValue(metadataElement, numberValue));
                        }
                        else
                        {
                            components.Add(metadataElement.Value);
                        }

                        break;
                }
            }

            string concatFileName = string.Join(string.Empty, components.ToArray());
            // Replaces every file-name and path-invalid character with "_". Because both slash
            // kinds are among them, a resolved value cannot create subfolders. On failure the
            // unsanitised name is returned.
            concatFileName = PathHelper.ReplaceInvalidCharsFromFilename(concatFileName, "_");
            return concatFileName;
        }


        /// <summary>
        /// Folder-path variant of GetStringFromNaming. It also handles AppendPath, always uses
        /// channel and target without null checks, and performs no invalid-character replacement,
        /// so separators in appendPath or element values survive into the path. With a non-null
        /// startTimecode, the start-timecode elements become real digits instead of placeholders.
        /// </summary>
        public static string GetStringFromFolderNaming(FolderNaming folderNaming, IChannel channel, ITarget target, string appendPath, IChannelCounterRepository channelCounterRepository, MresTimecode startTimecode)
        {
            var components = new List<string>();
            foreach (var folderElement in folderNaming.MetadataElements.OrderBy(x => x.Index))
            {
                switch (folderElement.MetadataType)
                {
                    case MetadataType.ClipStartTimecode:
                        components.Add(GetStartTimecodeElementToString(folderElement, startTimecode));
                        break;
                    case MetadataType.AppendPath:
                        components.Add(appendPath);
                        break;
                    case MetadataType.RecordProfileName:
                        components.Add(channel.RecordProfile.Name);
                        break;
                    case MetadataType.WrapperName:
                        components.Add(target.Name);
                        break;
                    case MetadataType.CodecName:
                        components.Add(target.Tier.Name);
                        break;
                    case MetadataType.ChannelName:
                        components.Add(channel.Name);
                        break;
                    case MetadataType.TapeName:
                        components.Add(GetTapeNameToString(channel, channelCounterRepository));
                        break;
                    case MetadataType.Uuid:
                        components.Add(GetGuidToString());
                        break;
                    case MetadataType.Date:
                        components.Add(GetDateElementToString(folderElement.Value));
                        break;
                    case MetadataType.Time:
                        components.Add(GetTimeElementToString(folderElement));
                        break;
                    case var metadataType when metadataType == MetadataType.Separator:
                        components.Add(folderElement.Value);
                        break;
                    default:
                        if (folderElement.MetadataValueType == MetadataValueType.Fixed)
                        {
                            components.Add(GetMetadataElementFixedValue(folderElement));
                        }
                        else if (folderElement.MetadataValueType == MetadataValueType.Counter)
                        {
                            string numberValue = GetNextValueForChannelCounter(channel, folderElement.KeyValueMetadata, channelCounterRepository);
                            components.Add(GetMetadataElementCounterValue(folderElement, numberValue));

                        }
                        else
                        {
                            components.Add(folderElement.Value);
                        }

                        break;
                }
            }
            return string.Join(string.Empty, components.ToArray());
        }

        public static string GetStringFromFolderNaming(FolderNaming folderNaming, IChannel channel, ITarget target,
            string appendPath, IChannelCounterRepository channelCounterRepository)
        {
            // Passing a null timecode makes start-timecode elements render as %T…%t placeholders.
            return GetStringFromFolderNaming(folderNaming,channel,target,appendPath,channelCounterRepository,null);
        }

        /// <summary>
        /// Gets the repository's counter value for this element and channel, then offsets and
        /// formats it against the element's start value and width.
        /// </summary>
        public static string GetNextValueForChannelCounter(IChannel channel, IKeyValueMetadata keyValueMetadata, IChannelCounterRepository channelCounterRepository)
        {
            var counter = channelCounterRepository.GetNextChannelCounterValue(keyValueMetadata, channel);
            return GetNextNumberValueForCounterMetadataElement(keyValueMetadata, counter);
        }

        /// <summary>
        /// Adds the counter to the element's numeric Value, which becomes 0 if it is not an
        /// integer. It then keeps only the last ValueMaxChars digits and drops leading zeros.
        /// Example: Value "5", counter 3, width 4 gives 8, then "0008", then "8". Value "9990",
        /// counter 15, width 4 gives 10005, then "0005", then "5", so the number wraps at 10^width.
        /// </summary>
        public static string GetNextNumberValueForCounterMetadataElement(IKeyValueMetadata keyValueMetadata, int counter)
        {
            int.TryParse(keyValueMetadata.Value, out int numberValue);
            numberValue = numberValue + counter;
            string numberValueString = numberValue.ToString("D" + keyValueMetadata.ValueMaxChars);
            // The "D" format pads to at least ValueMaxChars digits, so the start index is never
            // negative for a non-negative sum. With width 0 the result is an empty string.
            string croppedNumberValueString = numberValueString.Substring(numberValueString.Length - keyValueMetadata.ValueMaxChars, keyValueMetadata.ValueMaxChars);

            // Keeps a single "0" when every kept digit is zero, because TrimStart would otherwise
            // return empty. The Any check makes an empty string from width 0 stay empty.
            if (croppedNumberValueString.Any() && croppedNumberValueString.All(x => x == '0'))
            {
                return "0";
            }

            return croppedNumberValueString.TrimStart('0');
        }

        /// <summary>
        /// Combines the resolved tape-name element with the channel's TapeName, putting the element
        /// first or last according to TapeNameElementFirst. A missing or Separator element adds
        /// nothing.
        /// </summary>
        public static string GetTapeNameToString(IChannel channel, IChannelCounterRepository channelCounterRepository)
        {
            var tapeNameElementString = "";
            if (channel.TapeNameElement != null && channel.TapeNameElement.MetadataType != MetadataType.Separator)
            {
                if (channel.TapeNameElement.MetadataValueType == MetadataValueType.Counter)
                {
                    tapeNameElementString = GetNextValueForChannelCounter(channel, channel.TapeNameElement, channelCounterRepository);
                    // The counter string can be empty when the element's ValueMaxChars is 0. That
                    // case becomes "0", so a counter tape element always contributes at least one
                    // digit.
                    tapeNameElementString = tapeNameElementString.TrimStart('0');
                    if (tapeNameElementString == string.Empty)
                    {
                        tapeNameElementString = "0";
                    }
                }
                else if (channel.TapeNameElement.MetadataType == MetadataType.Date)
                {
                    tapeNameElementString = GetDateElementToString(channel.TapeNameElement.Value);
                }
                else if (channel.TapeNameElement.MetadataType == MetadataType.Time)
                {
                    // Unlike the file and folder builders, a Time tape element is resolved through
                    // the string overload, which uses the same token table.
                    tapeNameElementString = GetTimeElementToString(channel.TapeNameElement.Value);
                }
                else
                {
                    tapeNameElementString = channel.TapeNameElement.Value;
                }
            }
            string tapeNameString;
            if (channel.TapeNameElementFirst)
            {
                tapeNameString = tapeNameElementString + channel.TapeName;
            }
            else
            {
                tapeNameString = channel.TapeName + tapeNameElementString;
            }
            // When both the element part and TapeName are empty, the channel name is used so the
            // tape name is never blank for a named channel.
            if (tapeNameString.Any() == false)
            {
                tapeNameString = channel.Name;
            }
            return tapeNameString;
        }

        /// <summary>
        /// Produces a display label with the current local date in the chosen format. The element
        /// value is matched case-insensitively, so "yyyymmdd" and "YYYYMMDD" both select the
        /// eight-digit year-first form. "DDD" and "MMM" give the current culture's abbreviated day
        /// and month names. Unknown values give an empty string.
        /// </summary>
        public static string GetDateElementToTemplateString(IMetadataElement metadataElement)
        {
            switch (metadataElement.Value.ToUpper())
            {
                case "DD":
                    return "Day ("
                        + DateTime.Now.ToString("dd") + ")";
                case "DDD":
                    return "Day ("
                        + DateTime.Now.ToString("ddd") + ")";
                case "MM":
                    return "Month ("
                        + DateTime.Now.ToString("MM") + ")";
                case "MMM":
                    return "Month ("
                        + DateTime.Now.ToString("MMM") + ")";
                case "YY":
                    return "Year ("
                        + DateTime.Now.ToString("yy") + ")";
                case "YYYY":
                    return "Year ("
                        + DateTime.Now.ToString("yyyy") + ")";
                case "DDMMYY":
                    return "Date ("
                        + DateTime.Now.ToString("ddMMyy") + ")";
                case "MMDDYY":
                    return "Date ("
                        + DateTime.Now.ToString("MMddyy") + ")";
                case "DDMMYYYY":
                    return "Date ("
                        + DateTime.Now.ToString("ddMMyyyy") + ")";
                case "YYMMDD":
                    return "Date ("
                        + DateTime.Now.ToString("yyMMdd") + ")";
                case "YYYYMMDD":
                    return "Date ("
                        + DateTime.Now.ToString("yyyyMMdd") + ")";
                case "MMDDYYYY":
                    return "Date ("
                        + DateTime.Now.ToString("MMddyyyy") + ")";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps a date format to its placeholder token. In the tokens, months are written "mm",
        /// two-digit years "yy" and four-digit years "YY". For example, "YYYYMMDD" becomes
        /// "%X%YY%mm%DD%x". Input is case-insensitive, and unknown formats give an empty string.
        /// </summary>
        public static string GetDateElementToString(string metadataElementValue)
        {
            switch (metadataElementValue.ToUpper())
            {
                case "DD":
                    return "%X%DD%x";
                case "DDD":
                    return "%X%DDD%x";
                case "MM":
                    return "%X%mm%x";
                case "MMM":
                    return "%X%mmm%x";
                case "YY":
                    return "%X%yy%x";
                case "YYYY":
                    return "%X%YY%x";
                case "DDMMYY":
                    return "%X%DD%mm%yy%x";
                case "MMDDYY":
                    return "%X%mm%DD%yy%x";
                case "DDMMYYYY":
                    return "%X%DD%mm%YY%x";
                case "YYMMDD":
                    return "%X%yy%mm%DD%x";
                case "YYYYMMDD":
                    return "%X%YY%mm%DD%x";
                case "MMDDYYYY":
                    return "%X%mm%DD%YY%x";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Display label with the current local time on a 24-hour clock. Because of the ToUpper,
        /// "MM" here always means minutes, and unknown values give an empty string.
        /// </summary>
        public static string GetTimeElementToTemplateString(IMetadataElement metadataElement)
        {
            switch (metadataElement.Value.ToUpper())
            {
                case "HH":
                    return "Hour ("
                        + DateTime.Now.ToString("HH") + ")";
                case "MM":
                    return "Minutes ("
                        + DateTime.Now.ToString("mm") + ")";
                case "SS":
                    return "Seconds ("
                        + DateTime.Now.ToString("ss") + ")";
                case "HHMM":
                    return "Time ("
                        + DateTime.Now.ToString("HHmm") + ")";
                case "HHMMSS":
                    return "Time ("
                        + DateTime.Now.ToString("HHmmss") + ")";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Time tokens use upper-case "MM" for minutes, unlike the lower-case "mm" for months in
        /// date tokens. This overload and the element overload below hold the same table, so a
        /// change to one needs the same change to the other.
        /// </summary>
        public static string GetTimeElementToString(string value)
        {
            switch (value.ToUpper())
            {
                case "HH":
                    return "%X%HH%x";
                case "MM":
                    return "%X%MM%x";
                case "SS":
                    return "%X%SS%x";
                case "HHMM":
                    return "%X%HH%MM%x";
                case "HHMMSS":
                    return "%X%HH%MM%SS%x";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Same mapping as the string overload, reading the element's Value. The file and folder
        /// builders call this one.
        /// </summary>
        public static string GetTimeElementToString(IMetadataElement metadataElement)
        {
            switch (metadataElement.Value.ToUpper())
            {
                case "HH":
                    return "%X%HH%x";
                case "MM":
                    return "%X%MM%x";
                case "SS":
                    return "%X%SS%x";
                case "HHMM":
                    return "%X%HH%MM%x";
                case "HHMMSS":
                    return "%X%HH%MM%SS%x";
                default:
                    return "";
            }
        }

        public static string GetGuidToString()
        {
            // The "N" format gives 32 hex digits with no hyphens, upper-cased here, so the result
            // contains no separator characters.
            return Guid.NewGuid().ToString("N").ToUpper();
        }

        /// <summary>
        /// Default digit widths per metadata type. UserCreated gets a width of 2 only as a counter.
        /// All other types, including a non-counter UserCreated, get 0, which makes counter
        /// formatting produce an empty string.
        /// </summary>
        public static int GetValueMaxChars(MetadataType metadataType, MetadataValueType metadataValueType = MetadataValueType.Counter)
        {
            switch (metadataType)
            {
                case MetadataType.Act:
                    return 4;
                case MetadataType.UserAssigned:
                case MetadataType.CameraClipName:
                    return 2;
                case MetadataType.UserCreated:
                    if (metadataValueType == MetadataValueType.Counter)
                    {
                        return 2;
                    }

                    return 0;
                default:
                    return 0;
            }
        }

        public static string GetHumanReadableClipName(string clipName)
        {
            // Removes the %X, %x, %T and %t markers first and then every remaining '%'. For
            // example, "%X%DD%mm%yy%x" becomes "DDmmyy". Any literal '%' in a value is removed as
            // well.
            return clipName.Replace("%X", "").Replace("%x", "").Replace("%T", "").Replace("%t", "").Replace("%", "");
        }

        private static string GetStartTimecodeElementToString(IMetadataElement metadataElement)
        {
            return GetStartTimecodeElementToString(metadataElement, null);
        }

        /// <summary>
        /// Format names are matched exactly and case-sensitively, unlike the date and time helpers.
        /// Without a timecode, a known format gives a %T…%t placeholder and an unknown one gives an
        /// empty string.
        /// </summary>
        private static string GetStartTimecodeElementToString(IMetadataElement metadataElement, MresTimecode startTimecode)
        {
            var startTimecodeString = "";

            if (startTimecode == null)
            {
                switch (metadataElement.Value)
                {
                    case "HHMMSSFF":
                        startTimecodeString = "%T%HH%MM%SS%FF%t";
                        break;
                    case "HH.MM.SS.FF":
                        startTimecodeString = "%T%HH.%MM.%SS.%FF%t";
                        break;
                    case "HH_MM_SS_FF":
                        startTimecodeString = "%T%HH_%MM_%SS_%FF%t";
                        break;
                    case "HH-MM-SS-FF":
                        startTimecodeString = "%T%HH-%MM-%SS-%FF%t";
                        break;
                    case "HHMMSS":
                        startTimecodeString = "%T%HH%MM%SS%t";
                        break;
                    case "HH.MM.SS":
                        startTimecodeString = "%T%HH.%MM.%SS%t";
                        break;
                    case "HH_MM_SS":
                        startTimecodeString = "%T%HH_%MM_%SS%t";
                        break;
                    case "HH-MM-SS":
                        startTimecodeString = "%T%HH-%MM-%SS%t";
                        break;
                }
                return startTimecodeString;
            }

            // With a real timecode, the string from GetTimecodeNumbersOnly is returned as is for
            // "HHMMSSFF" and for any unlisted format. So an unknown format yields digits here, not
            // an empty string.
            startTimecodeString = startTimecode.GetTimecodeNumbersOnly();
            switch (metadataElement.Value)
            {
                case "HH.MM.SS.FF":
                    startTimecodeString = startTimecodeString.AddDotBetweenTimecode();
                    break;
                case "HH_MM_SS_FF":
                    startTimecodeString = startTimecodeString.AddUnderscoreBetweenTimecode();
                    break;
                case "HH-MM-SS-FF":
                    startTimecodeString = startTimecodeString.AddHyphenBetweenTimecode();
                    break;
                case "HHMMSS":
                    // Formats without frames first drop the last two characters and only then
                    // insert separators, so the trim removes digits rather than a separator.
                    startTimecodeString = startTimecodeString.RemoveLastCharsFromString(2);
                    break;
                case "HH.MM.SS":
                    startTimecodeString = startTimecodeString.RemoveLastCharsFromString(2);
                    startTimecodeString = startTimecodeString.AddDotBetweenTimecode();
                    break;
                case "HH_MM_SS":
                    startTimecodeString = startTimecodeString.RemoveLastCharsFromString(2);
                    startTimecodeString = startTimecodeString.AddUnderscoreBetweenTimecode();
                    break;
                case "HH-MM-SS":
                    startTimecodeString = startTimecodeString.RemoveLastCharsFromString(2);
                    startTimecodeString = startTimecodeString.AddHyphenBetweenTimecode();
                    break;
            }
            return startTimecodeString;
        }

        private static string GetMetadataElementFixedValue<TMetadataElement>(TMetadataElement metadataElement) where TMetadataElement : IMetadataElement
        {
            // Fixed elements render as Name, then the friendly form of the element's Separator,
            // then Value, with nothing added between them.
            return string.Format("{0}{1}{2}", metadataElement.Name, metadataElement.Separator.ToFriendlyString(), metadataElement.Value);
        }

        private static string GetMetadataElementCounterValue(IMetadataElement metadataElement, string actualCounterValue)
        {
            // Counter elements use the same Name + separator layout as fixed ones, with the
            // already formatted counter string in place of Value.
            return string.Format("{0}{1}{2}", metadataElement.Name, metadataElement.Separator.ToFriendlyString(), actualCounterValue);
        }
    }
}
