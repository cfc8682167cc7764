/*
 * Gathers every exported section of the configuration into one object: a Version number, one list
 * per entity kind and a single GeneralSettingsDto. Entities refer to each other by Guid ids, and
 * the links between groups and channels travel as a separate list of id pairs in GroupChannels.
 */
using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// The whole configuration as exported to a settings file.
    /// </summary>
    public class DatabaseDto : IDatabaseDto
    {
        /// <summary>
        /// Every section starts empty, so a section that a file of an older version lacks is read
        /// as an empty one.
        /// </summary>
        public DatabaseDto()
        {
            StorageDtos = new List<StorageDto>();
            ServerDtos = new List<ServerDto>();
            ChannelDtos = new List<ChannelDto>();
            ClipNamingDtos = new List<ClipNamingDto>();
            ClipNamingElementDtos = new List<ClipNamingElementDto>();
            FolderNamingDtos = new List<FolderNamingDto>();
            FolderElementDtos = new List<FolderElementDto>();
            KeyValueMetadataDtos = new List<KeyValueMetadataDto>();
            MetadataProfileDtos = new List<MetadataProfileDto>();
            RecordProfileDtos = new List<RecordProfileDto>();
            TierDtos = new List<TierDto>();
            TargetDtos = new List<TargetDto>();
            WildRecordNamingDtos = new List<WildRecordNamingDto>();
            WildRecordElementDtos = new List<WildRecordElementDto>();
            PersonalNoteDtos = new List<PersonalNoteDto>();
            InterplayServerDtos = new List<InterplayServerDto>();
            FileAccelerationServerDtos = new List<FileAccelerationServerDto>();
            GroupDtos = new List<GroupDto>();
            GroupChannels = new List<GroupChannelsDto>();
        }

        /// <summary>
        /// A plain int that the constructor leaves alone, so it reads as 0 until it is set.
        /// </summary>
        public int Version { get; set; }
        public List<StorageDto> StorageDtos { get; set; }
        public List<ServerDto> ServerDtos { get; set; }
        public List<ChannelDto> ChannelDtos { get; set; }
        public List<ClipNamingDto> ClipNamingDtos { get; set; }
        /// <summary>
        /// Elements are kept in their own list beside their namings. Each element names its owner
        /// by id (ClipnamingId here, and FolderNamingId and WildRecordNamingId in the lists below),
        /// so owners and elements are matched by id.
        /// </summary>
        public List<ClipNamingElementDto> ClipNamingElementDtos { get; set; }
        public List<FolderNamingDto> FolderNamingDtos { get; set; }
        public List<FolderElementDto> FolderElementDtos { get; set; }
        public List<KeyValueMetadataDto> KeyValueMetadataDtos { get; set; }
        public List<MetadataProfileDto> MetadataProfileDtos { get; set; }
        public List<RecordProfileDto> RecordProfileDtos { get; set; }
        public List<TierDto> TierDtos { get; set; }
        public List<TargetDto> TargetDtos { get; set; }
        public List<WildRecordNamingDto> WildRecordNamingDtos { get; set; }
        public List<WildRecordElementDto> WildRecordElementDtos { get; set; }
        public List<PersonalNoteDto> PersonalNoteDtos { get; set; }
        public List<InterplayServerDto> InterplayServerDtos { get; set; }
        public List<FileAccelerationServerDto> FileAccelerationServerDtos { get; set; }
        public List<GroupDto> GroupDtos { get; set; }
        /// <summary>
        /// Each entry pairs one group id with one channel id, so a channel that is in several
        /// groups gives several entries.
        /// </summary>
        public List<GroupChannelsDto> GroupChannels { get; set; }
        /// <summary>
        /// The one section the constructor does not create, so it stays null unless it is set, and
        /// code that reads it must handle null.
        /// </summary>
        public GeneralSettingsDto GeneralSettingsDto { get; set; }
    }
}
