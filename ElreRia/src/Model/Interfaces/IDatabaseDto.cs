/*
 * Whole-configuration snapshot that IImportExportDatabaseManager produces with
 * CreateExportDatabase and consumes in ImportDatabase. It holds a version number, one list of
 * transfer objects per kind of stored data, and a single general settings object.
 */
using System.Collections.Generic;
using ElreRia.Model.DTOs;

namespace ElreRia.Model.Interfaces
{
    public interface IDatabaseDto
    {
        int Version { get; set; }
        /// <summary>
        /// Every list has a public setter, so any of them can be null or replaced wholesale; code
        /// that reads a snapshot must not assume the lists are initialised.
        /// </summary>
        List< StorageDto > StorageDtos { get; set; }
        List< ServerDto > ServerDtos { get; set; }
        List< ChannelDto > ChannelDtos { get; set; }
        List< ClipNamingDto > ClipNamingDtos { get; set; }
        /// <summary>
        /// Naming elements travel in lists of their own, separate from the namings they belong to.
        /// </summary>
        List< ClipNamingElementDto > ClipNamingElementDtos { get; set; }
        List< FolderNamingDto > FolderNamingDtos { get; set; }
        List< FolderElementDto > FolderElementDtos { get; set; }
        List< KeyValueMetadataDto > KeyValueMetadataDtos { get; set; }
        List< MetadataProfileDto > MetadataProfileDtos { get; set; }
        List< RecordProfileDto > RecordProfileDtos { get; set; }
        List< TierDto > TierDtos { get; set; }
        List< TargetDto > TargetDtos { get; set; }
        List< WildRecordNamingDto > WildRecordNamingDtos { get; set; }
        List< WildRecordElementDto > WildRecordElementDtos { get; set; }
        List<PersonalNoteDto> PersonalNoteDtos { get; set; }
        List< InterplayServerDto > InterplayServerDtos { get; set; } 
        List< FileAccelerationServerDto > FileAccelerationServerDtos { get; set; }  
        List< GroupDto > GroupDtos { get; set; } 
        List< GroupChannelsDto > GroupChannels { get; set; } 
        /// <summary>
        /// General settings are a single object rather than a list, so a snapshot carries at most
        /// one set of them.
        /// </summary>
        GeneralSettingsDto GeneralSettingsDto { get; set; }
    }
}
