/*
 * Moves the application's configuration between the relational database and a versioned
 * DatabaseDto snapshot, in both directions. Export reads each entity set through the context,
 * sorts ordered and reorderable sets by Index, maps every row to its DTO with AutoMapper, and adds
 * group-channel pairs and the user settings. Import maps the DTO lists back to entities and hands
 * them to one repository per area, in a fixed order driven by the caller's selection flags. Three
 * instance flags record which areas this instance has already imported, so later steps can null
 * foreign keys that point into areas that were skipped. Older snapshot versions are upgraded on
 * the way in by filling defaults for fields they lack.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ElreRia.Model;
using ElreRia.Model.DTOs;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Repository;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using AutoMapper;

namespace ElreRia.Services
{
    /// <summary>
    /// Holds one repository per configuration area plus the shared context; the import methods
    /// depend on each other through the instance flags below, so the order of calls inside
    /// ImportDatabase matters.
    /// </summary>
    public class ImportExportDatabaseManager : IImportExportDatabaseManager
    {
        /// <summary>
        /// Channel counters are not exported or imported as data; they are deleted wholesale and
        /// rebuilt from the imported channels.
        /// </summary>
        private readonly IChannelCounterRepository _channelCounterRepository;
        private readonly IClipnamingRepository _clipnamingRepository;
        private readonly IFolderNamingRepository _folderNamingRepository;
        private readonly IInterplayServerRepository _interplayServerRepository;
        private readonly IFileAccelerationServerRepository _fileAccelerationServerRepository;
        /// <summary>
        /// Check-in AAF actions are only touched by DeleteDatabase; no import or export step reads
        /// this repository.
        /// </summary>
        private readonly ICheckInAafActionRepository _checkInAafActionRepository;

        /// <summary>
        /// Repositories for the areas that ImportDatabase can import, each receiving mapped
        /// entities through ImportEntityCollection.
        /// </summary>
        private readonly IMetadataProfileRepository _metadataProfileRepository;
        private readonly IPersonalNoteRepository _personalNoteRepository;
        private readonly IGroupRepository _groupRepository;
        private readonly IRecordProfileRepository _recordProfileRepository;
        private readonly IServerRepository _serverRepository;
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;
        private readonly IStorageRepository _storageRepository;
        private readonly IWildRecordNamingRepository _wildRecordNamingRepository;

        /// <summary>
        /// Every export query and the schema rebuild for old snapshots run against this context.
        /// </summary>
        public BaseContextManager ContextManager { get; private set; }
        /// <summary>
        /// Stamped into every export; ImportGeneralSettings has a case for each version from 0 up
        /// to this value.
        /// </summary>
        public readonly int ActualDatabaseDtoVersion = 11;
        /// <summary>
        /// Set once metadata profiles and all three naming kinds are imported; while false,
        /// ImportServers and ImportRecordProfiles null the foreign keys that point at namings.
        /// Nothing in this class clears it, so it stays true for later imports on the same
        /// instance.
        /// </summary>
        private bool _metadataProfileAndNamingsImported;
        /// <summary>
        /// Set by ImportRecordProfiles; while false, ImportServers clears each channel's
        /// RecordProfileId.
        /// </summary>
        private bool _recordProfilesImported;
        /// <summary>
        /// Set by ImportStorageSettings; while false, ImportRecordProfiles clears each target's
        /// storage, AAF storage and Interplay server ids.
        /// </summary>
        private bool _storagesImported;

        public ImportExportDatabaseManager(IContextManager contextManager, IStorageRepository storageRepository,
            IServerRepository serverRepository,
            IRecordProfileRepository recordProfileRepository, IMetadataProfileRepository metadataProfileRepository,
            IClipnamingRepository clipnamingRepository,
            IFolderNamingRepository folderNamingRepository, IChannelCounterRepository channelCounterRepository,
            IWildRecordNamingRepository wildRecordNamingRepository, IPersonalNoteRepository personalNoteRepository,
            IServerStorageConnectionRepository serverStorageConnectionRepository,
            IInterplayServerRepository interplayServerRepository, ICheckInAafActionRepository checkInAafActionRepository, IFileAccelerationServerRepository fileAccelerationServerRepository, IGroupRepository groupRepository)
        {
            _storageRepository = storageRepository;
            _serverRepository = serverRepository;
            _recordProfileRepository = recordProfileRepository;
            _metadataProfileRepository = metadataProfileRepository;
            _clipnamingRepository = clipnamingRepository;
            _folderNamingRepository = folderNamingRepository;
            _channelCounterRepository = channelCounterRepository;
            _wildRecordNamingRepository = wildRecordNamingRepository;
            _personalNoteRepository = personalNoteRepository;
            _serverStorageConnectionRepository = serverStorageConnectionRepository;
            _interplayServerRepository = interplayServerRepository;
            _checkInAafActionRepository = checkInAafActionRepository;
            _fileAccelerationServerRepository = fileAccelerationServerRepository;
            _groupRepository = groupRepository;
            // The cast requires the injected context manager to derive from BaseContextManager,
            // because Set and Database are used from it; any other IContextManager implementation
            // throws InvalidCastException here.
            ContextManager = (BaseContextManager)contextManager;
        }

        /// <summary>
        /// Maps every row of the TModel set to TDto in the order the query returns them, with no
        /// sorting; used for child tables such as channels and naming elements, where order is not
        /// significant to the export.
        /// </summary>
        public List<TDto> DatabaseEntityToDto<TModel, TDto>()
            where TModel : class
            where TDto : class
        {
            var entityDtos = new List<TDto>();
            // Enumerating the set runs the query once and streams all rows; an empty table yields
            // an empty list, never null.
            foreach (var entity in ContextManager.Set<TModel>())
            {
                entityDtos.Add(Mapper.Map<TDto>(entity));
            }
            return entityDtos;
        }

        /// <summary>
        /// Builds the full snapshot in one pass over the context; the snapshot holds no
        /// server-storage connections, because import regenerates them instead.
        /// </summary>
        public IDatabaseDto CreateExportDatabase()
        {
            // Parent sets that carry a position are sorted by Index so the order survives a round
            // trip, while element and child sets are exported unordered. GroupChannels adds a
            // separate list of group id and channel id pairs, and the general settings are read
            // from the application settings rather than the database.
            var exportDatabase = new DatabaseDto
            {
                Version = ActualDatabaseDtoVersion,
                ServerDtos = OrderedDatabaseEntityToDto<Server, ServerDto>(),
                ChannelDtos = DatabaseEntityToDto<Channel, ChannelDto>(),
                StorageDtos = OrderedDatabaseEntityToDto<Storage, StorageDto>(),
                RecordProfileDtos = ReorderableDatabaseEntityToDto<RecordProfile, RecordProfileDto>(),
                TierDtos = ReorderableDatabaseEntityToDto<Tier, TierDto>(),
                TargetDtos = ReorderableDatabaseEntityToDto<Target, TargetDto>(),
                ClipNamingDtos = OrderedDatabaseEntityToDto<Clipnaming, ClipNamingDto>(),
                ClipNamingElementDtos = DatabaseEntityToDto<ClipnamingElement, ClipNamingElementDto>(),
                FolderNamingDtos = OrderedDatabaseEntityToDto<FolderNaming, FolderNamingDto>(),
                FolderElementDtos = DatabaseEntityToDto<FolderElement, FolderElementDto>(),
                KeyValueMetadataDtos = DatabaseEntityToDto<KeyValueMetadata, KeyValueMetadataDto>(),
                MetadataProfileDtos = OrderedDatabaseEntityToDto<MetadataProfile, MetadataProfileDto>(),
                WildRecordElementDtos = DatabaseEntityToDto<WildRecordElement, WildRecordElementDto>(),
                WildRecordNamingDtos = OrderedDatabaseEntityToDto<WildRecordNaming, WildRecordNamingDto>(),
                PersonalNoteDtos = OrderedDatabaseEntityToDto<PersonalNote, PersonalNoteDto>(),
                InterplayServerDtos = OrderedDatabaseEntityToDto<InterplayServer, InterplayServerDto>(),
                FileAccelerationServerDtos = OrderedDatabaseEntityToDto<FileAccelerationServer, FileAccelerationServerDto>(),
                GroupDtos = OrderedDatabaseEntityToDto<Group, GroupDto>(),
                GroupChannels = ExportGroupChannels(),
                GeneralSettingsDto = ExportGeneralSettings()
            };

            return exportDatabase;
        }

        /// <summary>
        /// Maps each DTO to a new entity with AutoMapper, keeping the list order; the list must not
        /// be null, because enumerating a null list throws NullReferenceException.
        /// </summary>
        public List<TModel> DtoToDatabaseEntity<TModel, TDto>(List<TDto> dtos)
            where TModel : class
            where TDto : class
        {
            var entities = new List<TModel>();
            foreach (var entityDto in dtos)
            {
                entities.Add(Mapper.Map<TModel>(entityDto));
            }

            return entities;
        }

        /// <summary>
        /// Clears every repository's table in a fixed order, with dependents such as personal notes
        /// and storages first and check-in actions last. The first repository that throws stops the
        /// sequence, and the exception is swallowed and reported as false.
        /// </summary>
        public bool DeleteDatabase()
        {
            try
            {
                // Each call empties one table; the repositories decide how and when the deletes
                // reach the database.
                _personalNoteRepository.DeleteAllEntities();
                _storageRepository.DeleteAllEntities();
                _metadataProfileRepository.DeleteAllEntities();
                _clipnamingRepository.DeleteAllEntities();
                _folderNamingRepository.DeleteAllEntities();
                _wildRecordNamingRepository.DeleteAllEntities();
                _recordProfileRepository.DeleteAllEntities();
                _serverRepository.DeleteAllEntities();
                _serverStorageConnectionRepository.DeleteAllEntities();
                _channelCounterRepository.DeleteAllEntities();
                _interplayServerRepository.DeleteAllEntities();
                _fileAccelerationServerRepository.DeleteAllEntities();
                _groupRepository.DeleteAllEntities();
                _checkInAafActionRepository.DeleteAllEntities();

                return true;
            }
            catch (Exception)
            {
                // Any exception from any repository ends up here, so callers only learn that the
                // deletion did not complete, not which table failed.
                return false;
            }
        }

        /// <summary>
        /// Entry point for an import. The selection flags choose which areas run, and the fixed
        /// order lets later areas see whether the areas they reference were imported first.
        /// Server-storage connections are regenerated at the end whenever servers or storages were
        /// chosen.
        /// </summary>
        public void ImportDatabase(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            // Snapshots older than version 10 trigger a full rebuild: the tables are emptied, the
            // database is dropped and recreated, and the RecordProfiles Index column is replaced
            // before any data is imported.
            if (databaseDto.Version < 10)
            {
                // The boolean result is not checked; the database is dropped right after in any
                // case.
                DeleteDatabase();
                // Entity Framework's Database.Delete and Database.Create drop the database and
                // then create it again from the current model.
                ContextManager.Database.Delete();
                ContextManager.Database.Create();

                // sp_msforeachtable runs the statement once per table, here disabling every
                // foreign key and check constraint so the column change below cannot be blocked by
                // them.
                ContextManager.Database.ExecuteSqlCommand(
                    "EXEC sp_msforeachtable 'ALTER TABLE ? NOCHECK CONSTRAINT all'");
                // The column is dropped and added back as a non-null INT with default 0, so every
                // existing row starts at Index 0.
                ContextManager.Database.ExecuteSqlCommand("ALTER TABLE dbo.RecordProfiles DROP COLUMN [Index]");
                ContextManager.Database.ExecuteSqlCommand(
                    "ALTER TABLE dbo.RecordProfiles ADD [Index] INT NOT NULL DEFAULT(0)");
                // Turns the constraints back on; WITH CHECK makes SQL Server validate the rows
                // already present when they are re-enabled.
                ContextManager.Database.ExecuteSqlCommand(
                    "EXEC sp_msforeachtable 'ALTER TABLE ? WITH CHECK CHECK CONSTRAINT all'");
            }

            // General settings go to the application settings store, not the database, so they
            // have no ordering link to the other areas.
            if (importSettingsConfiguration.IsGeneralSettingsSelected)
                ImportGeneralSettings(databaseDto);

            if (importSettingsConfiguration.IsPersonalNotesSelected)
                ImportPersonalNotes(databaseDto, importSettingsConfiguration);

            // Storages run before record profiles so targets can keep their storage and Interplay
            // server ids; Interplay and file acceleration servers come with this step.
            if (importSettingsConfiguration.IsStoragesSelected)
                ImportStorageSettings(databaseDto, importSettingsConfiguration);

            // Metadata profiles and namings run before record profiles and servers, so targets and
            // channels keep their naming ids when this area is selected.
            if (importSettingsConfiguration.IsMetadataProfileAndNamingsSelected)
                ImportMetadataProfiles(databaseDto, importSettingsConfiguration);

            // Record profiles run before servers, so channels keep their RecordProfileId only when
            // this area is selected as well.
            if (importSettingsConfiguration.IsRecordProfilesSelected)
                ImportRecordProfiles(databaseDto, importSettingsConfiguration);

            // Servers, groups and group channels form one unit: groups must exist before channels
            // can be linked to them, and channels must already belong to their servers.
            if (importSettingsConfiguration.IsServersSelected)
            {
                ImportServers(databaseDto, importSettingsConfiguration);
                ImportGroupSettings(databaseDto, importSettingsConfiguration);
                // Links channels to groups by id, using the entities the two calls above have just
                // imported.
                ImportGroupChannels(databaseDto); 
            }
                

            // Runs unconditionally, but acts only when servers or storages were part of this
            // import.
            ImportServerStorageConnections(importSettingsConfiguration);
        }

        /// <summary>
        /// Maps an ordered set sorted ascending by Index, so the DTO list follows the positions
        /// stored in the database; entities with equal Index keep whatever relative order the query
        /// gives them.
        /// </summary>
        private List<TDto> OrderedDatabaseEntityToDto<TOrderedEntity, TDto>()
            where TOrderedEntity : OrderedEntity
            where TDto : class
        {
            var dtoElements = new List<TDto>();
            foreach (var orderedEntity in ContextManager.Set<TOrderedEntity>().OrderBy(x => x.Index))
            {
                dtoElements.Add(Mapper.Map<TDto>(orderedEntity));
            }

            return dtoElements;
        }

        /// <summary>
        /// Same mapping as OrderedDatabaseEntityToDto but for the ReorderableEntity base type, used
        /// for record profiles, tiers and targets.
        /// </summary>
        private List<TDto> ReorderableDatabaseEntityToDto<TReorderableEntity, TDto>()
            where TReorderableEntity : ReorderableEntity
            where TDto : class
        {
            var dtoElements = new List<TDto>();
            foreach (var reorderableEntity in ContextManager.Set<TReorderableEntity>().OrderBy(x => x.Index))
            {
                dtoElements.Add(Mapper.Map<TDto>(reorderableEntity));
            }
            return dtoElements;
        }

        /// <summary>
        /// Clip namings and their elements are mapped separately; the namings are imported first so
        /// that ImportElements can attach elements to namings that already exist.
        /// </summary>
        private void ImportClipNamings(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var clipnamings = DtoToDatabaseEntity<Clipnaming, ClipNamingDto>(databaseDto.ClipNamingDtos);
            var clipnamingElements =
                DtoToDatabaseEntity<ClipnamingElement, ClipNamingElementDto>(databaseDto.ClipNamingElementDtos);
            // DeleteOldSettings tells the repository whether existing clip namings are removed
            // before the imported ones are added.
            _clipnamingRepository.ImportEntityCollection(clipnamings, importSettingsConfiguration.DeleteOldSettings);
            _clipnamingRepository.ImportElements(clipnamingElements);
            Logger.Info("Clip Namings imported");
        }

        /// <summary>
        /// Same two-step import as clip namings: folder namings first, then their folder elements.
        /// </summary>
        private void ImportFolderNamings(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var folderNamings = DtoToDatabaseEntity<FolderNaming, FolderNamingDto>(databaseDto.FolderNamingDtos);
            var folderElements = DtoToDatabaseEntity<FolderElement, FolderElementDto>(databaseDto.FolderElementDtos);
            _folderNamingRepository.ImportEntityCollection(folderNamings, importSettingsConfiguration.DeleteOldSettings);
            _folderNamingRepository.ImportElements(folderElements);
            Logger.Info("Folder Namings imported");
        }

        /// <summary>
        /// Same two-step import for wild record namings and their elements.
        /// </summary>
        private void ImportWildRecords(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var wildRecordNamings = DtoToDatabaseEntity<WildRecordNaming, WildRecordNamingDto>(databaseDto.WildRecordNamingDtos);
            var wildRecordElements = DtoToDatabaseEntity<WildRecordElement, WildRecordElementDto>(databaseDto.WildRecordElementDtos);
            _wildRecordNamingRepository.ImportEntityCollection(wildRecordNamings, importSettingsConfiguration.DeleteOldSettings);
            _wildRecordNamingRepository.ImportElements(wildRecordElements);
            Logger.Info("Wild Record Naming imported");
        }

        /// <summary>
        /// Attaches every mapped channel to the server whose Id equals the channel's ServerId, in
        /// ascending ChannelNumber order, before the servers are written. For example, channels 3
        /// and 1 of server 7 end up in server 7's Channels as 1 then 3.
        /// </summary>
        private void ImportServers(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var servers = DtoToDatabaseEntity<Server, ServerDto>(databaseDto.ServerDtos);
            var channels = DtoToDatabaseEntity<Channel, ChannelDto>(databaseDto.ChannelDtos);
            foreach (var server in servers)
            {
                // A channel whose ServerId matches no imported server is attached to none, yet it
                // still gets counters initialized below.
                foreach (var channel in channels.Where(x => x.ServerId == server.Id).OrderBy(x => x.ChannelNumber))
                {
                    // Reflects only what had been imported before this call; the metadata import
                    // that MakeSureMetadataProfilesAreImported may start below comes after this
                    // loop.
                    if (!_metadataProfileAndNamingsImported)
                    {
                        channel.ClipnamingId = null;
                    }
                    // Without record profiles from this run, a channel would keep an id from the
                    // snapshot that may not exist in the database, so the link is cleared.
                    if (!_recordProfilesImported)
                    {
                        channel.RecordProfileId = null;
                    }
                    server.Channels.Add(channel);
                }
            }
            // Ensures metadata profiles and namings are imported before the servers are written,
            // even when that area was not selected.
            MakeSureMetadataProfilesAreImported(databaseDto, importSettingsConfiguration);
            _serverRepository.ImportEntityCollection(servers, importSettingsConfiguration.DeleteOldSettings);

            // Counters are created per channel after the servers and their channels have been
            // handed to the repository.
            foreach (var channel in channels)
            {
                _channelCounterRepository.InitializeAllChannelCounters(channel);
            }
            Logger.Info("Servers imported");
        }

        /// <summary>
        /// Runs the metadata and naming import at most once per instance, based on the flag that
        /// ImportMetadataProfiles sets.
        /// </summary>
        private void MakeSureMetadataProfilesAreImported(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            if (!_metadataProfileAndNamingsImported)
                ImportMetadataProfiles(databaseDto, importSettingsConfiguration);
        }

        /// <summary>
        /// Maps record profiles, tiers and targets, repairs each target for the areas skipped in
        /// this import and for older snapshot versions, then imports the profiles before their
        /// tiers and targets.
        /// </summary>
        private void ImportRecordProfiles(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var recordProfiles = DtoToDatabaseEntity<RecordProfile, RecordProfileDto>(databaseDto.RecordProfileDtos);
            var tiers = DtoToDatabaseEntity<Tier, TierDto>(databaseDto.TierDtos);
            var targets = DtoToDatabaseEntity<Target, TargetDto>(databaseDto.TargetDtos);
            foreach (var target in targets)
            {
                // Storage-side ids on a target are cleared unless storages were imported earlier
                // by this instance, because they would otherwise point at rows that may not exist.
                if (!_storagesImported)
                {
                    target.StorageId = null;
                    target.AafStorageId = null;
                    target.AafInterplayServerId = null;
                }
                // Folder naming ids on a target depend on the metadata and naming import in the
                // same way.
                if (!_metadataProfileAndNamingsImported)
                {
                    target.StorageFolderNamingId = null;
                    target.AafFolderNamingId = null;
                }
                // A duration of 0 is treated as unset and replaced with 6.
                if (target.MaxFrameChaseDuration == 0)
                {
                    target.MaxFrameChaseDuration = 6;
                }
                // Snapshots before version 5 have no file acceleration data. For example, a
                // version 4 target ends up with UseFileAcceleration false, no server,
                // MaxFrameChaseDuration 6 if it was 0, and IsMandatory true from the next check.
                if (databaseDto.Version < 5)
                {
                    target.UseFileAcceleration = false;
                    target.FileAccelerationServer = null;
                    target.FileAccelerationServerId = null;
                }
                // Before version 7 every target is imported as mandatory, whatever the snapshot
                // holds.
                if (databaseDto.Version < 7)
                {
                    target.IsMandatory = true;
                }
            }
            // Profiles are imported first so that ImportTiersAndTargets can attach tiers and
            // targets to them.
            _recordProfileRepository.ImportEntityCollection(recordProfiles, importSettingsConfiguration.DeleteOldSettings);
            _recordProfileRepository.ImportTiersAndTargets(tiers, targets);
            // Set only after both repository calls return, so a throw inside them leaves the flag
            // false.
            _recordProfilesImported = true;
            Logger.Info("Record Profiles imported");
        }

        /// <summary>
        /// Imports the metadata profiles with their key-value entries, then all three naming kinds,
        /// and only then sets the flag; this is the one method that sets
        /// _metadataProfileAndNamingsImported.
        /// </summary>
        private void ImportMetadataProfiles(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var metadataProfiles = DtoToDatabaseEntity<MetadataProfile, MetadataProfileDto>(databaseDto.MetadataProfileDtos);
            var keyValueMetadatas = DtoToDatabaseEntity<KeyValueMetadata, KeyValueMetadataDto>(databaseDto.KeyValueMetadataDtos);

            // The indexes are rebuilt when all entries have Index 0 or when more than one does.
            // For example, [0,0,0] and [0,0,3] are rebuilt, while [-1,0,1,2] is kept. An empty
            // list also satisfies All, so it reaches the rebuild step, where First throws
            // InvalidOperationException.
            if (keyValueMetadatas.All(x => x.Index == 0) || keyValueMetadatas.Count(x => x.Index == 0) > 1)
                FixKeyValueMetadataIndexes(keyValueMetadatas);
            
            foreach (var keyValueMetadata in keyValueMetadatas)
            {
                // Every key-value entry is attached to the first metadata profile, so the snapshot
                // must contain at least one profile whenever this runs; indexing an empty list
                // throws ArgumentOutOfRangeException.
                metadataProfiles[0].MetadataCollection.Add(keyValueMetadata);
            }
            _metadataProfileRepository.ImportEntityCollection(metadataProfiles, importSettingsConfiguration.DeleteOldSettings);
            Logger.Info("Metadata Profile imported");

            // The namings are imported after the profile, in the order clip, folder, wild record.
            ImportClipNamings(databaseDto, importSettingsConfiguration);
            ImportFolderNamings(databaseDto, importSettingsConfiguration);
            ImportWildRecords(databaseDto, importSettingsConfiguration);
            // Set last, so a failure in any naming import leaves the flag false.
            _metadataProfileAndNamingsImported = true;
        }

        /// <summary>
        /// Assigns fixed positions to the built-in metadata types and numbers user-created entries
        /// after them. Each First call throws InvalidOperationException when no entry of that type
        /// exists, and when a type appears more than once, only its first entry is renumbered.
        /// </summary>
        private void FixKeyValueMetadataIndexes(IEnumerable<KeyValueMetadata> keyValueMetadatas)
        {
            // None is moved to -1 so it sorts before Act at 0; the built-in types then take 0
            // through 5.
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.None).Index = -1;
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.Act).Index = 0;
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.Scene).Index = 1;
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.Take).Index = 2;
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.GenericLabel).Index = 3;
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.Cam).Index = 4;
            keyValueMetadatas.First(x => x.MetadataType == MetadataType.Iso).Index = 5;
            // User-created entries follow from 6 in list order. For example, three of them get 6,
            // 7 and 8, and any other type keeps its previous index.
            int index = 6;
            foreach (var keyValueMetadatasWhereMetadataTypeIsUserCreated in keyValueMetadatas.Where(x => x.MetadataType == MetadataType.UserCreated))
            {
                keyValueMetadatasWhereMetadataTypeIsUserCreated.Index = index;
                index++;
            }
        }

        /// <summary>
        /// Imports storages, then the Interplay servers and file acceleration servers, and marks
        /// storages as imported only after all three steps have run.
        /// </summary>
        private void ImportStorageSettings(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var storages = DtoToDatabaseEntity<Storage, StorageDto>(databaseDto.StorageDtos);
            // Snapshots before version 2 carry no threshold, so every storage gets
            // Storage.GetDefaultThresholdLimit.
            if (databaseDto.Version < 2)
                storages.ForEach(x => x.ThresholdLimit = Storage.GetDefaultThresholdLimit());
            _storageRepository.ImportEntityCollection(storages, importSettingsConfiguration.DeleteOldSettings);
            // These servers are imported as part of the storage area, which is why
            // ImportRecordProfiles clears AafInterplayServerId under the storages flag.
            ImportInterplayServerSettings(databaseDto, importSettingsConfiguration);
            ImportFileAccelerationServerSettings(databaseDto, importSettingsConfiguration);

            // Read by ImportRecordProfiles, which therefore has to run after this method to keep
            // target storage ids.
            _storagesImported = true;
            Logger.Info("Storages imported");
        }

        /// <summary>
        /// Maps and imports the snapshot's file acceleration servers, honouring DeleteOldSettings
        /// like the other areas.
        /// </summary>
        private void ImportFileAccelerationServerSettings(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var fileAccelerationServers = DtoToDatabaseEntity<FileAccelerationServer, FileAccelerationServerDto>(databaseDto.FileAccelerationServerDtos);
            _fileAccelerationServerRepository.ImportEntityCollection(fileAccelerationServers, importSettingsConfiguration.DeleteOldSettings);
            Logger.Info("File Acceleration Servers imported");
        }

        /// <summary>
        /// Rebuilds group membership from the exported pairs. For each pair it scans every server's
        /// channels for the channel id and every group for the group id, then adds the channel to
        /// each match, so a pair whose ids match no entity adds nothing.
        /// </summary>
        private void ImportGroupChannels(IDatabaseDto databaseDto)
        {
            foreach (var groupChannelsDto in databaseDto.GroupChannels)
            {
                foreach (var server in _serverRepository.GetEntities())
                {
                    foreach (var channel in server.Channels)
                    {
                        // The repositories are queried again for every pair, so the cost grows
                        // with pairs times channels times groups.
                        if (channel.Id == groupChannelsDto.Channel)
                        {
                            foreach (var group in _groupRepository.GetEntities())
                            {
                                // A pair that appears twice in the snapshot is added twice;
                                // nothing here checks whether the group already holds the channel.
                                if (group.Id == groupChannelsDto.Group)
                                {
                                    group.Channels.Add(channel);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups are imported before ImportGroupChannels runs, so the group ids in the pairs can
        /// be found.
        /// </summary>
        private void ImportGroupSettings(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var groups = DtoToDatabaseEntity<Group, GroupDto>(databaseDto.GroupDtos);
            _groupRepository.ImportEntityCollection(groups, importSettingsConfiguration.DeleteOldSettings);
            Logger.Info("Group Settings imported");
        }

        /// <summary>
        /// Maps and imports the snapshot's Interplay servers.
        /// </summary>
        private void ImportInterplayServerSettings(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var interplayServers = DtoToDatabaseEntity<InterplayServer, InterplayServerDto>(databaseDto.InterplayServerDtos);
            _interplayServerRepository.ImportEntityCollection(interplayServers, importSettingsConfiguration.DeleteOldSettings);
            Logger.Info("Interplay Servers imported");
        }

        /// <summary>
        /// Personal notes have no links that this class checks, so they are imported straight from
        /// the snapshot.
        /// </summary>
        private void ImportPersonalNotes(IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration)
        {
            var personalNotes = DtoToDatabaseEntity<PersonalNote, PersonalNoteDto>(databaseDto.PersonalNoteDtos);
            _personalNoteRepository.ImportEntityCollection(personalNotes, importSettingsConfiguration.DeleteOldSettings);
            Logger.Info("Personal Notes imported");
        }

        /// <summary>
        /// Flattens group membership into one pair of channel id and group id per channel in each
        /// group, reading the groups through the same Index-ordered mapping used for GroupDtos. A
        /// group with no channels contributes no pairs.
        /// </summary>
        private List<GroupChannelsDto> ExportGroupChannels()
        {
            List<GroupChannelsDto> groupChannelsDtos = new List<GroupChannelsDto>();
            // The group list is mapped a second time here, separately from the GroupDtos list
            // built in CreateExportDatabase.
            foreach (var group in OrderedDatabaseEntityToDto<Group,GroupDto>())
            {
                foreach (var channel in group.Channels)
                {
                    GroupChannelsDto groupChannelsDto = new GroupChannelsDto();

                    // Only the ids are stored; ImportGroupChannels resolves them back to entities
                    // after servers and groups exist.
                    groupChannelsDto.Channel = channel.Id;
                    groupChannelsDto.Group = group.Id;

                    groupChannelsDtos.Add(groupChannelsDto);
                }
            }

            return groupChannelsDtos;
        }

        /// <summary>
        /// Copies the current values from the application settings store; it reads nothing from the
        /// database.
        /// </summary>
        private static GeneralSettingsDto ExportGeneralSettings()
        {
            var generalSettings = new GeneralSettingsDto
            {
                SeamlessOverlap = Settings.Default.SeamlessOverlap,
                JumpBackSeconds = Settings.Default.JumpBackSeconds,
                ValidateCredentialsController = Settings.Default.ValidateCredentialsController,
                ShowNotifications = Settings.Default.ShowNotifications,
                DefaultThresholdLimit = Settings.Default.DefaultThresholdLimit,
                ShowRecordingSpeedMode = Settings.Default.ShowRecordingSpeedMode,
                PreserveAvidClipRelation = Settings.Default.PreserveAvidClipRelation,
                AMARelinkTargetFormat = Settings.Default.AMARelinkTargetFormat,
                UseTimecodeAsChunkingStopCriteria = Settings.Default.UseTimecodeAsChunkingStopCriteria,
                ShowTooltips = Settings.Default.ShowTooltips,
                SOAPTimeoutInSeconds = Settings.Default.SOAPTimeoutInSeconds,
                PeriodicProfileValidation = Settings.Default.PeriodicProfileValidation,
                AllowTierAudioMapping = Settings.Default.AllowTierAudioMapping
            };
            return generalSettings;
        }

        /// <summary>
        /// Writes snapshot settings into the application settings and saves them. SeamlessOverlap
        /// and JumpBackSeconds are always taken from the snapshot; the other settings come from it
        /// only when the snapshot's version carries them, otherwise they get fixed values.
        /// </summary>
        private void ImportGeneralSettings(IDatabaseDto databaseDto)
        {
            Settings.Default.SeamlessOverlap = databaseDto.GeneralSettingsDto.SeamlessOverlap;
            Settings.Default.JumpBackSeconds = databaseDto.GeneralSettingsDto.JumpBackSeconds;
            // Each case takes from the snapshot the settings that its version carries. A version
            // outside 0 to 11 matches no case, so only the two settings above change before
            // saving.
            switch (databaseDto.Version)
            {
                // Versions 0 and 1 carry none of the later settings, so every one is set to a
                // fixed value, with the threshold taken from Storage.GetDefaultThresholdLimit.
                case 0:
                case 1:
                    Settings.Default.ValidateCredentialsController = true;
                    Settings.Default.ShowNotifications = true;
                    Settings.Default.DefaultThresholdLimit = Storage.GetDefaultThresholdLimit();
                    Settings.Default.ShowRecordingSpeedMode = 1;
                    Settings.Default.PreserveAvidClipRelation = false;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.UseTimecodeAsChunkingStopCriteria = false;
                    Settings.Default.ShowTooltips = true;
                    Settings.Default.SOAPTimeoutInSeconds = 5;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                // Version 2 adds credential validation, notifications, threshold, speed mode and
                // clip relation; the rest are fixed values.
                case 2:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.UseTimecodeAsChunkingStopCriteria = false;
                    Settings.Default.ShowTooltips = true;
                    Settings.Default.SOAPTimeoutInSeconds = 5;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                case 3:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.UseTimecodeAsChunkingStopCriteria = false;
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.SOAPTimeoutInSeconds = 5;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                // From version 4 the SOAP timeout comes from the snapshot, and from version 6 the
                // timecode chunking flag as well.
                case 4:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit =databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria = false;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                case 5:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria = false;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                case 6:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria =
                        databaseDto.GeneralSettingsDto.UseTimecodeAsChunkingStopCriteria;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                case 7:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria =
                        databaseDto.GeneralSettingsDto.UseTimecodeAsChunkingStopCriteria;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation = false;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                case 8:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = "None";
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria =
                        databaseDto.GeneralSettingsDto.UseTimecodeAsChunkingStopCriteria;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation =
                        databaseDto.GeneralSettingsDto.PeriodicProfileValidation;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                // Versions 9 and 10 take everything except tier audio mapping, which stays false.
                case 9:
                case 10:
                    Settings.Default.ValidateCredentialsController =
                        databaseDto.GeneralSettingsDto.ValidateCredentialsController;
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = databaseDto.GeneralSettingsDto.AMARelinkTargetFormat;
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria =
                        databaseDto.GeneralSettingsDto.UseTimecodeAsChunkingStopCriteria;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation =
                        databaseDto.GeneralSettingsDto.PeriodicProfileValidation;
                    Settings.Default.AllowTierAudioMapping = false;
                    break;
                // Only version 11, the version this class exports, supplies every general setting,
                // including AllowTierAudioMapping.
                case 11:
                    Settings.Default.ValidateCredentialsController = databaseDto.GeneralSettingsDto.ValidateCredentialsController;                   
                    Settings.Default.ShowNotifications = databaseDto.GeneralSettingsDto.ShowNotifications;
                    Settings.Default.DefaultThresholdLimit = databaseDto.GeneralSettingsDto.DefaultThresholdLimit;
                    Settings.Default.ShowRecordingSpeedMode = databaseDto.GeneralSettingsDto.ShowRecordingSpeedMode;
                    Settings.Default.PreserveAvidClipRelation = databaseDto.GeneralSettingsDto.PreserveAvidClipRelation;
                    Settings.Default.AMARelinkTargetFormat = databaseDto.GeneralSettingsDto.AMARelinkTargetFormat;
                    Settings.Default.ShowTooltips = databaseDto.GeneralSettingsDto.ShowTooltips;
                    Settings.Default.UseTimecodeAsChunkingStopCriteria =
                        databaseDto.GeneralSettingsDto.UseTimecodeAsChunkingStopCriteria;
                    Settings.Default.SOAPTimeoutInSeconds = databaseDto.GeneralSettingsDto.SOAPTimeoutInSeconds;
                    Settings.Default.PeriodicProfileValidation = databaseDto.GeneralSettingsDto.PeriodicProfileValidation;
                    Settings.Default.AllowTierAudioMapping = databaseDto.GeneralSettingsDto.AllowTierAudioMapping;
                    break;
            }

            // Save persists the user-scoped settings; without it the imported values last only for
            // the running process.
            Settings.Default.Save();
            Logger.Info("General Settings imported");
        }

        /// <summary>
        /// Builds default server-storage connections through the repository; the snapshot
        /// contributes none, because the export does not include them.
        /// </summary>
        private void ImportServerStorageConnections(IImportSettingsConfiguration importSettingsConfiguration)
        {
            if (importSettingsConfiguration.IsServersSelected || importSettingsConfiguration.IsStoragesSelected)
            {
                _serverStorageConnectionRepository.GenerateDefaultServerStorageConnections();
                Logger.Info("Server Storage Connections imported");
            }
        }
    }
}
