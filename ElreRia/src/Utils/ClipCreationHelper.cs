/*
 * CreateClipConfigurationXml walks the record profile's tiers and targets and has
 * CreateEncodingElement and CreateTargetElement build one element for each. It also collects
 * Interplay check-in actions from the folders and URI that CreateTargetElement passes back through
 * out parameters. Folder names come from GetFolderName and are joined to a storage, Interplay
 * server or file-acceleration server by the GetPathFromCombining methods, all resting on
 * CombinePath. ParseClipDetailsXml goes the other way, turning the recorder's reply into
 * ClipDetails with ParseTargetDetails and the friendly-kind helpers. All members are static and
 * share no fields beyond the two constants; building a configuration also reads Settings.Default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;
using ValvaVik.Media;

namespace ElreRia.Utils
{
    /// <summary>
    /// Builds the clip configuration a recorder channel records a clip with, and reads the clip
    /// details it reports back. Both documents list the record profile's tiers as encodings and
    /// each tier's targets in Index order, and name kinds by their MEncodingKind and MTargetKind
    /// names, so an encoding or target is found in the details at the position it was configured.
    /// Folder names keep the recorder's date, time and timecode placeholders (%X...%x, %T...%t),
    /// which the recorder fills when the clip starts.
    /// </summary>
    public static class ClipCreationHelper
    {
        /// <summary>
        /// Put in place of every character PathHelper finds invalid in a storage folder or
        /// Interplay URI.
        /// </summary>
        private const string InvalidCharReplacement = "_";
        private const string InterplayUriScheme = "interplay://";

        /// <summary>
        /// Reads the recorder's clip details. The clip's own name is used unless a name is given.
        /// Throws on text that is not a clip details document.
        /// </summary>
        public static IClipDetails ParseClipDetailsXml(string clipDetailsXml, string clipName = null)
        {
            // XDocument.Parse throws on malformed XML. Casting a missing attribute to string
            // yields null, so a clip, encoding or target lacking Id, Kind or Name gets null fields
            // instead of an exception.
            var clipElement = XDocument.Parse(clipDetailsXml).Root;
            // Encodings and, inside them, targets are taken in document order, which keeps their
            // positions equal to the tier and target positions used when configuring.
            var encodingDetailsCollection = clipElement.Elements("Encoding")
                .Select(encoding => (IEncodingDetails)new EncodingDetails(
                    (string)encoding.Attribute("Id"),
                    (string)encoding.Attribute("Kind"),
                    GetFriendlyEncodingKind((string)encoding.Attribute("Kind")),
                    encoding.Elements("Target").Select(ParseTargetDetails).ToList()))
                .ToList();
            // Only a null clipName falls back to the Name attribute; an empty string given by the
            // caller is kept as it is.
            return new ClipDetails((string)clipElement.Attribute("Id"), clipName ?? (string)clipElement.Attribute("Name"), encodingDetailsCollection);
        }

        /// <summary>
        /// The configuration of a clip recorded with the profile on the channel, starting at the
        /// given timecode unless it is null or default. For every Avid target that checks its
        /// AAF into Interplay an action is handed out, whose ClipId the caller sets once the clip
        /// exists; a validation-only configuration hands out none. Returns an empty string when
        /// the configuration cannot be built, e.g. when a target's storage or tier is missing.
        /// </summary>
        public static string CreateClipConfigurationXml(RecordProfile recordProfile, IChannel channel, IChannelCounterRepository channelCounterRepository,
            MresTimecode startTimecode, out List<CheckInAafAction> checkInAafActions, bool validationOnly = false)
        {
            // An out parameter must be assigned on every path; the catch block replaces this list
            // because it may already hold actions for targets handled before the failure.
            checkInAafActions = new List<CheckInAafAction>();
            try
            {
                // A null profile name becomes empty because XAttribute throws on a null value;
                // both PreserveRelation elements carry the same setting, written as true or false.
                var clipElement = new XElement("ClipConfiguration",
                    new XAttribute("Profile", recordProfile.Name ?? string.Empty),
                    new XElement("TapeName", NamingHelper.GetTapeNameToString(channel, channelCounterRepository)),
                    new XElement("Metadata",
                        new XElement("PreserveRelationInSourceId", Settings.Default.PreserveAvidClipRelation),
                        new XElement("PreserveRelationInClipId", Settings.Default.PreserveAvidClipRelation),
                        new XElement("AMARelinkTargetFormat", Settings.Default.AMARelinkTargetFormat)));
                // Without a usable timecode no StartTimecode element is written at all. FrameCount
                // is formatted with the invariant culture so its text does not vary with the
                // machine's culture.
                if (startTimecode != null && !startTimecode.IsDefault)
                {
                    clipElement.Add(new XElement("StartTimecode",
                        new XAttribute("FrameRate", startTimecode.FrameRate),
                        new XAttribute("FrameCount", startTimecode.FrameCount.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("DropFrame", startTimecode.DropFrame),
                        startTimecode.Text));
                }

                // tierIndex is the position after sorting, not the Index value: tiers with Index 2
                // and 5 get tierIndex 0 and 1, and these positions go into each CheckInAafAction.
                var tiers = recordProfile.Tiers.OrderBy(x => x.Index).ToList();
                for (var tierIndex = 0; tierIndex < tiers.Count; tierIndex++)
                {
                    var tier = tiers[tierIndex];
                    var encodingElement = CreateEncodingElement(tier);
                    var targets = tier.Targets.OrderBy(x => x.Index).ToList();
                    for (var targetIndex = 0; targetIndex < targets.Count; targetIndex++)
                    {
                        var target = targets[targetIndex];
                        // The three out values stay null for whatever the target does not
                        // configure, e.g. storageFolder when the target has no storage.
                        var targetElement = CreateTargetElement(target, channel, channelCounterRepository, startTimecode, out var storageFolder, out var aafFolder, out var interplayUri);
                        encodingElement.Add(targetElement);

                        // A check-in needs a TargetKind_AvidOPAtom target with an Interplay
                        // server. Its AAF location is the AAF folder, or the storage folder when
                        // the target has no AAF storage. With a storage folder \\srv\media\clip
                        // and no AAF storage, AafLocation is \\srv\media\clip; with neither, it is
                        // null.
                        if (!validationOnly && target.TargetKind == MTargetKind.TargetKind_AvidOPAtom && target.AafInterplayServer != null)
                        {
                            checkInAafActions.Add(CreateCheckInAafAction(target, channel, tierIndex, targetIndex, aafFolder ?? storageFolder, interplayUri));
                        }
                    }
                    clipElement.Add(encodingElement);
                }

                return clipElement.ToString();
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed; callers detect the failure by the empty
                // string and the empty action list.
                Logger.Error($"Error creating the clip configuration for channel {channel.Name}: ", ex);
                checkInAafActions = new List<CheckInAafAction>();
                return string.Empty;
            }
        }

        public static string GetPathFromCombiningStorageAndAppendPath(IStorage storage, string appendPath)
        {
            // Storage paths are joined with a backslash: FullPath \\srv\share\ and append path
            // \clips give \\srv\share\clips.
            return CombinePath(storage.FullPath, appendPath, '\\');
        }

        public static string GetPathFromCombiningInterplayServerAndAppendPath(IInterplayServer interplayServer, string appendPath)
        {
            var basePath = CombinePath(interplayServer.Workgroup, interplayServer.BaseFolder, '/');
            return InterplayUriScheme + CombinePath(basePath, appendPath?.Replace('\\', '/'), '/');
        }

        public static string GetPathFromCombiningFileAccelerationAndAppendPath(IFileAccelerationServer fileAccelerationServer, string appendPath)
        {
            // The scheme is the lower-cased name of the server's Type value, and server and port
            // form the part before the forward-slashed append path.
            var scheme = fileAccelerationServer.Type.ToString().ToLowerInvariant() + "://";
            return scheme + CombinePath($"{fileAccelerationServer.Server}:{fileAccelerationServer.Port}", appendPath?.Replace('\\', '/'), '/');
        }

        private static XElement CreateEncodingElement(Tier tier)
        {
            // BitRate and Volume fall back to empty strings because XAttribute throws on a null
            // value; the same holds for every null fallback in the elements below.
            var audioElement = new XElement("Audio",
                new XAttribute("BitRate", tier.AudioBitRate ?? string.Empty),
                new XAttribute("Volume", tier.Volume ?? string.Empty));
            // Mapping elements are written only when the tier has an enabled mapping and the
            // AllowTierAudioMapping setting permits it; otherwise Audio carries just its two
            // attributes.
            if (tier.AudioMapping != null && tier.AudioMapping.Enabled && Settings.Default.AllowTierAudioMapping)
            {
                var mapping = tier.AudioMapping.AudioTrackMappingList();
                // One Mapping per output track from 1 to NumberOfTracks: with 4 tracks and a
                // mapping list of 3, 0 the pairs are output 1 from 3, 2 from 2, 3 from 3 and 4
                // from 4.
                for (var output = 1; output <= tier.AudioMapping.NumberOfTracks; output++)
                {
                    // An output without an entry, or with 0, takes the source of its own number.
                    var source = output <= mapping.Count && mapping[output - 1] != 0 ? mapping[output - 1] : output;
                    audioElement.Add(new XElement("Mapping", new XAttribute("Output", output), new XAttribute("Source", source)));
                }
            }

            // Video attributes taken from nullable tier settings get an empty string when unset,
            // so the attribute is still present but empty.
            return new XElement("Encoding",
                new XAttribute("Id", tier.Id),
                new XAttribute("Kind", tier.Kind),
                new XAttribute("Name", tier.Name ?? string.Empty),
                new XElement("Video",
                    new XAttribute("BitRate", tier.VideoBitRate ?? string.Empty),
                    new XAttribute("ComponentDepth", tier.VideoComponentDepth ?? string.Empty),
                    new XAttribute("GopSize", tier.GopSize ?? string.Empty),
                    new XAttribute("Width", tier.Width ?? string.Empty),
                    new XAttribute("Height", tier.Height ?? string.Empty),
                    new XAttribute("Profile", tier.VideoEncodingProfile),
                    new XAttribute("BurnInTimecode", tier.BurnInTimecodeOption)),
                audioElement);
        }

        private static XElement CreateTargetElement(Target target, IChannel channel, IChannelCounterRepository channelCounterRepository, MresTimecode startTimecode,
            out string storageFolder, out string aafFolder, out string interplayUri)
        {
            // Reset first so the caller gets null for every part the target leaves unconfigured.
            storageFolder = null;
            aafFolder = null;
            interplayUri = null;
            var targetElement = new XElement("Target",
                new XAttribute("Id", target.Id),
                new XAttribute("Kind", target.TargetKind),
                new XAttribute("Name", target.Name ?? string.Empty),
                new XAttribute("Mandatory", target.IsMandatory));

            // Destination is written only for a target with storage; Growing and
            // MaxDurationInHours are added only for TargetKind_AvidOPAtom, the duration formatted
            // with the invariant culture.
            if (target.Storage != null)
            {
                var folderName = GetFolderName(target.StorageFolderNaming, target.IsStorageAppendPathOnlySelected, target.AppendPath, target, channel, channelCounterRepository, startTimecode);
                storageFolder = PathHelper.ReplaceInvalidCharsFromFullPath(GetPathFromCombiningStorageAndAppendPath(target.Storage, folderName), InvalidCharReplacement);
                var destinationElement = new XElement("Destination", new XAttribute("Folder", storageFolder));
                if (target.TargetKind == MTargetKind.TargetKind_AvidOPAtom)
                {
                    destinationElement.Add(new XAttribute("Growing", target.IsGrowing),
                        new XAttribute("MaxDurationInHours", target.MaxFrameChaseDuration.ToString(CultureInfo.InvariantCulture)));
                }
                targetElement.Add(destinationElement);
            }

            // The AAF folder name is built once and shared by the AAF storage folder and the
            // Interplay URI, so both end in the same relative path.
            if (target.TargetKind == MTargetKind.TargetKind_AvidOPAtom && (target.AafStorage != null || target.AafInterplayServer != null))
            {
                var aafFolderName = GetFolderName(target.AafFolderNaming, target.IsAafAppendPathOnlySelected, target.AafAppendPath, target, channel, channelCounterRepository, startTimecode);
                var aafElement = new XElement("Aaf");
                if (target.AafStorage != null)
                {
                    aafFolder = PathHelper.ReplaceInvalidCharsFromFullPath(GetPathFromCombiningStorageAndAppendPath(target.AafStorage, aafFolderName), InvalidCharReplacement);
                    aafElement.Add(new XAttribute("Folder", aafFolder));
                }
                if (target.AafInterplayServer != null)
                {
                    // Interplay URIs go through their own invalid-character replacement, separate
                    // from the one used for file system paths.
                    interplayUri = PathHelper.ReplaceInvalidCharsFromInterplayUri(GetPathFromCombiningInterplayServerAndAppendPath(target.AafInterplayServer, aafFolderName), InvalidCharReplacement);
                    aafElement.Add(new XAttribute("InterplayUri", interplayUri));
                }
                targetElement.Add(aafElement);
            }

            if (!string.IsNullOrEmpty(target.Livestream))
            {
                targetElement.Add(new XElement("LiveStream", new XAttribute("PublishingPoint", target.Livestream)));
            }

            // File acceleration needs both the flag and a server. AppendPath holds only the folder
            // name; host and port go in their own attributes rather than being combined into a
            // URI.
            if (target.UseFileAcceleration && target.FileAccelerationServer != null)
            {
                var server = target.FileAccelerationServer;
                targetElement.Add(new XElement("FileAcceleration",
                    new XAttribute("Type", server.Type),
                    new XAttribute("Host", server.Server ?? string.Empty),
                    new XAttribute("Port", server.Port),
                    new XAttribute("Secure", server.UseSecureConnection),
                    new XAttribute("AppendPath", GetFolderName(target.FileAccelerationFolderNaming, target.IsFileAccelerationAppendPathOnlySelected,
                        target.FileAccelerationAppendPath, target, channel, channelCounterRepository, startTimecode))));
            }

            return targetElement;
        }

        /// <summary>
        /// The append path alone when no folder naming is used, else the folder naming built for
        /// this target with the append path in it.
        /// </summary>
        private static string GetFolderName(FolderNaming folderNaming, bool isAppendPathOnlySelected, string appendPath, ITarget target, IChannel channel,
            IChannelCounterRepository channelCounterRepository, MresTimecode startTimecode)
        {
            // With no folder naming, a null append path gives an empty string, which CombinePath
            // then treats as nothing to append.
            if (folderNaming == null || isAppendPathOnlySelected)
            {
                return appendPath ?? string.Empty;
            }
            return NamingHelper.GetStringFromFolderNaming(folderNaming, channel, target, appendPath, channelCounterRepository, startTimecode);
        }

        /// <summary>
        /// ClipId is left unset; tierIndex and targetIndex are the sorted positions from
        /// CreateClipConfigurationXml, and aafLocation is the AAF or storage folder chosen there.
        /// </summary>
        private static CheckInAafAction CreateCheckInAafAction(Target target, IChannel channel, int tierIndex, int targetIndex, string aafLocation, string interplayUri)
        {
            var interplayServer = target.AafInterplayServer;
            return new CheckInAafAction
            {
                InterplayServerAddress = interplayServer.Server,
                InterplayPort = interplayServer.Port,
                InterplayUseSecureConnection = interplayServer.UseSecureConnection,
                InterplayUsername = interplayServer.Username,
                InterplayPassword = interplayServer.Password,
                InterplayDestinationUri = interplayUri,
                MResServerAddress = channel.Server.ServerAddress,
                MResChannelNumber = channel.ChannelNumber,
                TierIndex = tierIndex,
                TargetIndex = targetIndex,
                AafLocation = aafLocation,
                IsGrowing = target.IsGrowing
            };
        }

        private static ITargetDetails ParseTargetDetails(XElement target)
        {
            // A File without a Type attribute takes its Kind as its type.
            var fileDetailsCollection = target.Elements("File")
                .Select(file => (IFileDetails)new FileDetails(
                    (string)file.Attribute("Path"),
                    (string)file.Attribute("Kind"),
                    (string)file.Attribute("Type") ?? (string)file.Attribute("Kind")))
                .ToList();
            var kind = (string)target.Attribute("Kind");
            // A missing Mandatory counts as false; a value other than true, false, 1 or 0 makes
            // the bool? cast throw a FormatException.
            return new TargetDetails((string)target.Attribute("Id"), kind, GetFriendlyTargetKind(kind), (string)target.Attribute("State"),
                (bool?)target.Attribute("Mandatory") ?? false, fileDetailsCollection);
        }

        private static string GetFriendlyEncodingKind(string kind)
        {
            // Enum.TryParse is case-sensitive here and also accepts numeric text; a kind that
            // fails to parse is shown as received.
            return Enum.TryParse(kind, out MEncodingKind encodingKind) ? encodingKind.ToFriendlyString() : kind;
        }

        private static string GetFriendlyTargetKind(string kind)
        {
            return Enum.TryParse(kind, out MTargetKind targetKind) ? targetKind.ToFriendlyString() : kind;
        }

        /// <summary>
        /// Joins two parts with one separator between them; an empty part is left out.
        /// </summary>
        private static string CombinePath(string basePath, string appendPath, char separator)
        {
            // A null base is treated as empty. Only the end of the base and the start of the
            // append part lose their separators before exactly one is put between them, e.g. a/
            // and /b with '/' give a/b.
            basePath = basePath ?? string.Empty;
            if (string.IsNullOrEmpty(appendPath))
            {
                return basePath;
            }
            if (string.IsNullOrEmpty(basePath))
            {
                return appendPath;
            }
            return basePath.TrimEnd(separator) + separator + appendPath.TrimStart(separator);
        }
    }
}
