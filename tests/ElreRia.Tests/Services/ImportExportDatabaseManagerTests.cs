/*
 * Tests the import of the whole settings database into in-memory repositories. One linked entity
 * of each kind is mapped to its data objects with the program's mappings, written to a temporary
 * file, read back and imported. What arrived is then mapped back and compared with the export as
 * serialised XML. Other tests feed a hand-written version 10 file and older-version files through
 * the import's upgrade rules, make one repository fail during deletion, and read a file that isn't
 * an export. Each test has its own temporary file and repositories, and Dispose deletes the file
 * and resets the saved settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using AutoMapper;
using ElreRia.Model;
using ElreRia.Model.DTOs;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ValvaVik.Media;
using Xunit;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// Sharing this collection keeps these tests from running in parallel with the collection's
    /// other tests, which also change the shared program settings.
    /// </summary>
    [Collection(ProgramSettings.Collection)]
    public class ImportExportDatabaseManagerTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file at once. xUnit builds a new instance for each
        /// test, so each test gets its own file.
        /// </summary>
        private readonly string _path = Path.GetTempFileName();
        private readonly FakeRepositories _repositories = new FakeRepositories();

        public void Dispose()
        {
            File.Delete(_path);
            // The import saves the settings: the defaults are put back.
            Settings.Reset();
        }

        /// <summary>
        /// Settings are indexed by name, and the tests use the property names of GeneralSettingsDto
        /// as those names.
        /// </summary>
        private static ApplicationSettingsBase Settings => ProgramSettings.Default;

        private static ImportSettingsConfiguration AllSections() => new ImportSettingsConfiguration
        {
            IsGeneralSettingsSelected = true,
            IsPersonalNotesSelected = true,
            IsStoragesSelected = true,
            IsMetadataProfileAndNamingsSelected = true,
            IsRecordProfilesSelected = true,
            IsServersSelected = true
        };

        /// <summary>
        /// Each entity goes through the object-typed overload of Mapper.Map, so entities of any
        /// type can be passed together.
        /// </summary>
        private static List<TDto> Map<TDto>(params object[] entities) => entities.Select(Mapper.Map<TDto>).ToList();

        /// <summary>
        /// Comparing the XML text compares the DTOs property by property, whatever their own Equals
        /// does.
        /// </summary>
        private static string Xml<T>(List<T> items)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(List<T>)).Serialize(writer, items);
            return writer.ToString();
        }

        private static void AssertImported<TDto>(List<TDto> exported, IEnumerable<object> imported)
        {
            // Stops a vacuous pass, since two empty lists would serialise alike.
            Assert.NotEmpty(exported);
            // The imported entities are mapped back exactly as the export mapped them, so a field
            // lost or changed by the file, the import or the mappings shows up as an XML
            // difference.
            Assert.Equal(Xml(exported), Xml(Map<TDto>(imported.ToArray())));
        }

        /// <summary>
        /// One entity of each kind, linked as the program links them, copied out with the
        /// program's own mappings, as the export does.
        /// </summary>
        private static DatabaseDto CreateExport(int version)
        {
            // Every link uses the ids of the entities created here, so the profile, naming,
            // storage, tier, server and channel references agree across all the DTOs.
            var metadataProfile = new MetadataProfile();
            var scene = new KeyValueMetadata { Name = "Scene", MetadataType = MetadataType.Scene, Index = 1, Value = "12", ValueMaxChars = 4, MetadataProfileId = metadataProfile.Id, BackgroundColor = "#FF112233" };
            var take = new KeyValueMetadata { Name = "Take", MetadataType = MetadataType.Take, Index = 2, Value = "3", MetadataProfileId = metadataProfile.Id, IsReadOnly = true };
            var clipnaming = new Clipnaming { Name = "Scene take", Index = 1 };
            var clipElement = new ClipnamingElement { ClipnamingId = clipnaming.Id, KeyValueMetadataId = scene.Id, MetadataType = MetadataType.Scene, Separator = Separator.Underscore };
            var folderNaming = new FolderNaming { Name = "By scene", Index = 2 };
            var folderElement = new FolderElement { FolderNamingId = folderNaming.Id, KeyValueMetadataId = take.Id, Separator = Separator.Backslash, Index = 1 };
            var wildRecordNaming = new WildRecordNaming { Name = "Wild", Index = 3 };
            var wildRecordElement = new WildRecordElement { WildRecordNamingId = wildRecordNaming.Id, Value = "WT", MetadataValueType = (MetadataValueType)1 };
            var storage = new Storage { Name = "Nexis", FullPath = @"\\nexis\ws1", Username = "avid", Password = "pw", StorageType = StorageType.Avid, ThresholdLimit = 85, IsMonitored = true, Index = 4 };
            var interplayServer = new InterplayServer { Name = "Interplay", Server = "interplay.local", Port = 443, UseSecureConnection = true, Username = "u", Password = "p", Workgroup = "WG", BaseFolder = "Projects", Index = 5 };
            var fileAccelerationServer = new FileAccelerationServer { Name = "Aspera", Server = "aspera.local", Port = 9092, Type = FileAccelerationServerType.Aspera, Index = 6 };
            var recordProfile = new RecordProfile { Name = "HD", Index = 7 };
            var tier = new Tier { Name = "DNxHD", RecordProfileId = recordProfile.Id, Kind = MEncodingKind.EncodingKind_DNxHD, KindName = "DNxHD 120", VideoBitRate = "120", Width = "1920", Height = "1080", BurnInTimecodeOption = MBurnInTimecode.Lower, Index = 1 };
            tier.AudioMapping.Enabled = true;
            tier.AudioMapping.SetAudioTrackMapping(2, 1);
            // The target uses the same storage and folder naming for both normal and AAF output,
            // and also links an Interplay server and a file acceleration server. The import has to
            // resolve each of these links.
            var target = new Target(MTargetKind.TargetKind_AvidOPAtom, "Avid", false)
            {
                TierId = tier.Id, MaxFrameChaseDuration = 2.5f, StorageId = storage.Id, StorageFolderNamingId = folderNaming.Id,
                AafStorageId = storage.Id, AafInterplayServerId = interplayServer.Id, AafFolderNamingId = folderNaming.Id,
                UseFileAcceleration = true, FileAccelerationServerId = fileAccelerationServer.Id, AppendPath = "clips", Index = 2
            };
            var server = new Server { Name = "Recorder A", ServerAddress = "recorder-a", Index = 8 };
            var channel = new Channel { ServerId = server.Id, ChannelNumber = "2", Name = "Cam 2", RecordProfileId = recordProfile.Id, ClipnamingId = clipnaming.Id, TapeNameElementId = scene.Id, IsVisible = true, BackgroundColor = "#FF445566" };
            var group = new Group { Name = "Stage", BackgroundColor = "#FF778899", Index = 9 };
            // A fixed creation date keeps the comparison repeatable.
            var personalNote = new PersonalNote { Name = "Reel", Message = "Reel 4 starts at the second take.", Author = "Script", CreationDate = new DateTime(2024, 1, 31, 14, 25, 1), Index = 10 };

            // The version is a parameter, so the same content can be written as an older file.
            // GroupChannels carries the link between group and channel as a pair of ids.
            return new DatabaseDto
            {
                Version = version,
                ServerDtos = Map<ServerDto>(server),
                ChannelDtos = Map<ChannelDto>(channel),
                StorageDtos = Map<StorageDto>(storage),
                RecordProfileDtos = Map<RecordProfileDto>(recordProfile),
                TierDtos = Map<TierDto>(tier),
                TargetDtos = Map<TargetDto>(target),
                ClipNamingDtos = Map<ClipNamingDto>(clipnaming),
                ClipNamingElementDtos = Map<ClipNamingElementDto>(clipElement),
                FolderNamingDtos = Map<FolderNamingDto>(folderNaming),
                FolderElementDtos = Map<FolderElementDto>(folderElement),
                KeyValueMetadataDtos = Map<KeyValueMetadataDto>(scene, take),
                MetadataProfileDtos = Map<MetadataProfileDto>(metadataProfile),
                WildRecordNamingDtos = Map<WildRecordNamingDto>(wildRecordNaming),
                WildRecordElementDtos = Map<WildRecordElementDto>(wildRecordElement),
                PersonalNoteDtos = Map<PersonalNoteDto>(personalNote),
                InterplayServerDtos = Map<InterplayServerDto>(interplayServer),
                FileAccelerationServerDtos = Map<FileAccelerationServerDto>(fileAccelerationServer),
                GroupDtos = Map<GroupDto>(group),
                GroupChannels = new List<GroupChannelsDto> { new GroupChannelsDto { Group = group.Id, Channel = channel.Id } },
                GeneralSettingsDto = new GeneralSettingsDto
                {
                    ValidateCredentialsController = false, ShowNotifications = true, SeamlessOverlap = 3, JumpBackSeconds = 7,
                    DefaultThresholdLimit = 70, ShowRecordingSpeedMode = 2, PreserveAvidClipRelation = true, AMARelinkTargetFormat = "MXF",
                    UseTimecodeAsChunkingStopCriteria = true, ShowTooltips = false, SOAPTimeoutInSeconds = 12,
                    PeriodicProfileValidation = true, AllowTierAudioMapping = true
                }
            };
        }

        [Fact]
        public void Export_WrittenToAFileAndImported_BringsBackEverySectionIntact()
        {
            // The manager's current version is used, so this import takes the current path rather
            // than an upgrade.
            var manager = _repositories.CreateManager();
            var export = CreateExport(manager.ActualDatabaseDtoVersion);

            DatabaseSerializer.SerializeDatabaseTo(_path, export);
            var read = DatabaseSerializer.DeserializeDatabaseFrom(_path);
            manager.ImportDatabase(read, AllSections());

            // The version read back must be the current one, which is pinned here at 11.
            Assert.Equal(11, read.Version);
            // Each GeneralSettingsDto property must match a program setting of the same name that
            // holds the exported value after the import. A DTO property with no such setting fails
            // here.
            foreach (var setting in typeof(GeneralSettingsDto).GetProperties())
                Assert.Equal(setting.GetValue(export.GeneralSettingsDto), Settings[setting.Name]);
            AssertImported(export.PersonalNoteDtos, _repositories.PersonalNotes.Entities);
            AssertImported(export.StorageDtos, _repositories.Storages.Entities);
            AssertImported(export.InterplayServerDtos, _repositories.InterplayServers.Entities);
            AssertImported(export.FileAccelerationServerDtos, _repositories.FileAccelerationServers.Entities);
            AssertImported(export.MetadataProfileDtos, _repositories.MetadataProfiles.Entities);
            // Key-value metadata is read through the single imported profile's collection, so the
            // import must have attached it to its profile.
            AssertImported(export.KeyValueMetadataDtos, _repositories.MetadataProfiles.Entities.Single().MetadataCollection);
            AssertImported(export.ClipNamingDtos, _repositories.Clipnamings.Entities);
            AssertImported(export.ClipNamingElementDtos, _repositories.Clipnamings.Elements);
            AssertImported(export.FolderNamingDtos, _repositories.FolderNamings.Entities);
            AssertImported(export.FolderElementDtos, _repositories.FolderNamings.Elements);
            AssertImported(export.WildRecordNamingDtos, _repositories.WildRecordNamings.Entities);
            AssertImported(export.WildRecordElementDtos, _repositories.WildRecordNamings.Elements);
            AssertImported(export.RecordProfileDtos, _repositories.RecordProfiles.Entities);
            AssertImported(export.TierDtos, _repositories.RecordProfiles.Tiers);
            AssertImported(export.TargetDtos, _repositories.RecordProfiles.Targets);
            AssertImported(export.ServerDtos, _repositories.Servers.Entities);
            // Channels are read through the single imported server, so the import must have
            // attached the channel to its server.
            AssertImported(export.ChannelDtos, _repositories.Servers.Entities.Single().Channels);
            AssertImported(export.GroupDtos, _repositories.Groups.Entities);
            // The group's channel is checked by id, and comes from the GroupChannels link.
            Assert.Equal(export.ChannelDtos.Single().Id, _repositories.Groups.Entities.Single().Channels.Single().Id);
            // Assert.Same requires counters to be initialised for the very channel object stored
            // under the server, not a copy of it.
            Assert.Same(_repositories.Servers.Entities.Single().Channels.Single(), _repositories.ChannelCounters.ChannelsInitialized.Single());
            // The default server-storage connections must be generated exactly once per import.
            Assert.Equal(1, _repositories.ServerStorageConnections.DefaultConnectionsGenerated);
        }

        [Fact]
        public void VersionTenFile_WithoutTheSectionsItLacked_ImportsAndTurnsTierAudioMappingOff()
        {
            // A file of version 10 without file acceleration servers, and with no tier audio
            // mapping setting of its own.
            File.WriteAllText(_path,
                "<DatabaseDto><Version>10</Version>" +
                "<StorageDtos><StorageDto><Id>6f1a8c52-0b43-4c1e-9a57-3d2f4b8e9c10</Id><Name>SAN</Name><Index>0</Index><IsMonitored>true</IsMonitored>" +
                "<FullPath>\\\\san\\media</FullPath><StorageType>Generic</StorageType><ThresholdLimit>60</ThresholdLimit></StorageDto></StorageDtos>" +
                "<InterplayServerDtos /><PersonalNoteDtos />" +
                "<GeneralSettingsDto><ShowNotifications>true</ShowNotifications><SeamlessOverlap>2</SeamlessOverlap><ShowTooltips>true</ShowTooltips><SOAPTimeoutInSeconds>9</SOAPTimeoutInSeconds>" +
                "<AMARelinkTargetFormat>MOV</AMARelinkTargetFormat><AllowTierAudioMapping>true</AllowTierAudioMapping></GeneralSettingsDto>" +
                "</DatabaseDto>");
            // Only general settings and storages are selected, so only those sections are expected
            // to be imported.
            var configuration = new ImportSettingsConfiguration { IsGeneralSettingsSelected = true, IsStoragesSelected = true };

            var read = DatabaseSerializer.DeserializeDatabaseFrom(_path);
            _repositories.CreateManager().ImportDatabase(read, configuration);

            Assert.Equal(10, read.Version);
            // The file sets AllowTierAudioMapping to true, yet it reads back false after a version
            // 10 import. The other three settings take the file's values: 2, 9 and MOV.
            Assert.Equal(new object[] { 2, 9, "MOV", false }, new[] { Settings["SeamlessOverlap"], Settings["SOAPTimeoutInSeconds"], Settings["AMARelinkTargetFormat"], Settings["AllowTierAudioMapping"] });
            // The file's threshold of 60 is kept as written.
            Assert.Equal(60, _repositories.Storages.Entities.Single().ThresholdLimit);
            // The file has no file acceleration section, so none is imported.
            Assert.Empty(_repositories.FileAccelerationServers.Entities);
        }

        /// <summary>
        /// Files older than version 10 make the import wipe and rebuild the database first (SQL
        /// Server, not here), so their upgrade rules are run one by one, in the import's order.
        /// </summary>
        [Theory]
        [InlineData(1, true, true, true)]
        [InlineData(4, false, true, true)]
        [InlineData(6, false, false, true)]
        [InlineData(9, false, false, false)]
        public void OldVersionFile_IsUpgradedByTheRulesOfItsVersion(int version, bool defaultThreshold, bool fileAccelerationOff, bool mandatory)
        {
            var manager = _repositories.CreateManager();
            DatabaseSerializer.SerializeDatabaseTo(_path, CreateExport(version));
            var read = DatabaseSerializer.DeserializeDatabaseFrom(_path);

            // The private import steps are called by reflection in the import's order. A step with
            // one parameter takes only the file read; the others also take the section selection.
            foreach (var section in new[] { "ImportGeneralSettings", "ImportStorageSettings", "ImportMetadataProfiles", "ImportRecordProfiles" })
            {
                var method = typeof(ImportExportDatabaseManager).GetMethod(section, BindingFlags.Instance | BindingFlags.NonPublic);
                // Renaming any of these private steps, or changing its parameters, breaks this
                // test only at run time: GetMethod returns null, or Invoke rejects the arguments.
                method.Invoke(manager, method.GetParameters().Length == 1 ? new object[] { read } : new object[] { read, AllSections() });
            }

            var target = _repositories.RecordProfiles.Targets.Single();
            // Per the cases, version 1 gets the storage's default threshold, while versions 4 and
            // up keep the exported 85.
            Assert.Equal(defaultThreshold ? Storage.GetDefaultThresholdLimit() : 85, _repositories.Storages.Entities.Single().ThresholdLimit);
            // Versions 1 and 4 end with file acceleration off and no server linked. From version 6
            // the exported setting stays.
            Assert.Equal(fileAccelerationOff, !target.UseFileAcceleration && target.FileAccelerationServerId == null);
            // IsMandatory comes out true for versions 1, 4 and 6 and false for 9.
            Assert.Equal(mandatory, target.IsMandatory);
            // The storage link survives every upgrade and points at the imported storage's id.
            Assert.Equal(read.StorageDtos.Single().Id, target.StorageId);
            // Before version 2 only the overlap and jump-back survive; the tooltips setting came
            // with version 3.
            Assert.Equal(new object[] { 3, version < 2, version < 3 }, new[] { Settings["SeamlessOverlap"], Settings["ValidateCredentialsController"], Settings["ShowTooltips"] });
        }

        [Fact]
        public void DeleteDatabase_ReportsFalse_WhenARepositoryFails()
        {
            // One storage is seeded so the test can show that deletion still reached the other
            // repositories.
            _repositories.Storages.AddEntity(new Storage());
            _repositories.Groups.ThrowOnDeleteAll = new InvalidOperationException("locked");

            // DeleteDatabase reports the groups failure as false instead of throwing, and the
            // storages are emptied all the same.
            Assert.False(_repositories.CreateManager().DeleteDatabase());
            Assert.Empty(_repositories.Storages.Entities);
        }

        [Fact]
        public void DeserializeDatabaseFrom_AFileThatIsNoSettingsExport_Throws()
        {
            // The file holds plain text that isn't XML. The expected InvalidOperationException is
            // the type XmlSerializer raises for input it can't read.
            File.WriteAllText(_path, "Settings_recorder-a.mcsf");

            Assert.Throws<InvalidOperationException>(() => DatabaseSerializer.DeserializeDatabaseFrom(_path));
        }
    }
}
