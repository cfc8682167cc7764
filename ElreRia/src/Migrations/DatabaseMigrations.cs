/*
 * Configures Entity Framework migrations for any context derived from BaseContextManager and seeds
 * or repairs its data each time migrations are applied. Seed treats a database with no metadata
 * profile as new. In that case it creates a default profile with the built-in key-value metadata
 * and resets the general application settings. On every run it then adds missing server–storage
 * links, rebuilds metadata indexes when they collide, and gives targets a default frame chase
 * duration. The index and value-type helpers supply the defaults that both seeding and repair use.
 */
using System;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Linq;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Repository;
using ElreRia.Utils;
using MetadataType = ElreRia.Model.Interfaces.MetadataType;

namespace ElreRia.Migrations
{
    public sealed class DatabaseMigrations<TContextManager> : DbMigrationsConfiguration<TContextManager>
        where TContextManager : BaseContextManager
    {
        /// <summary>
        /// Automatic migrations run even when a schema change drops data. The fixed context key
        /// makes every TContextManager share one migration history.
        /// </summary>
        public DatabaseMigrations()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = true;
            ContextKey = "ElreRia.Services.Repository.ContextManager";
        }

        protected override void Seed(TContextManager context)
        {
            if (!context.MetadataProfiles.Any())
            {
                var defaultMetadataProfile = new MetadataProfile();
                // The new profile's Id is captured so that each seeded metadata entry below points
                // at this profile.
                Guid metadataProfileId = defaultMetadataProfile.Id;

                // AddOrUpdate matches on Id, so it inserts the profile or overwrites one with the
                // same Id.
                context.MetadataProfiles.AddOrUpdate(profile => profile.Id, defaultMetadataProfile);

                AddSystemMetadata(context, metadataProfileId);
                ResetGeneralSettings();
            }

            // These repairs run on every seed, whether or not the profile was just created.
            ValidateServerStorageConnections(context);
            ValidateKeyValueMetadataIndexes(context);
            ValidateTargets(context);
        }

        private void ValidateTargets(TContextManager context)
        {
            var targets = context.Targets;
            foreach(var target in targets)
            {
                // Only an exact 0.0 is replaced, by 6.0; any other stored duration is left as it
                // is.
                if(target.MaxFrameChaseDuration == 0.0f)
                {
                    target.MaxFrameChaseDuration = 6.0f;
                }
            }
        }

        /// <summary>
        /// Restores default values for the general application settings and persists them with Save
        /// straight away. The threshold limit comes from Storage rather than from a constant.
        /// </summary>
        public static void ResetGeneralSettings()
        {
            Settings.Default.SeamlessOverlap = 0;
            Settings.Default.JumpBackSeconds = 0;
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

            Settings.Default.Save();
        }

        /// <summary>
        /// Maps the six built-in types to positions 0 to 5 in the order Act, Scene, Take,
        /// GenericLabel, Cam, Iso. Every other type falls to the default branch and gets -1.
        /// </summary>
        private int GetDefaultIndexForKeyValueMetadata(MetadataType metadataType)
        {
            switch (metadataType)
            {
                case MetadataType.Act:
                    return 0;
                case MetadataType.Scene:
                    return 1;
                case MetadataType.Take:
                    return 2;
                case MetadataType.GenericLabel:
                    return 3;
                case MetadataType.Cam:
                    return 4;
                case MetadataType.Iso:
                    return 5;
                default:
                    return -1;
            }
        }


        private void ValidateKeyValueMetadataIndexes(TContextManager context)
        {
            // The order is rebuilt in two cases: every entry has index 0, or more than one entry
            // shares index 0. The Any check keeps an empty table from matching, because All is
            // true on an empty set. A normal set such as None -1, Act 0 through Iso 5 has exactly
            // one zero and is left alone.
            if ((context.KeyValueMetadatas.All(x => x.Index == 0) &&
                context.KeyValueMetadatas.Any()) ||
                context.KeyValueMetadatas.Count(x => x.Index == 0) > 1
                )
            {
                // Each First call throws if that built-in type has no entry, so the repair assumes
                // all seven exist. None receives -1 from the default branch.
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.None).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.None);
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.Act).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.Act);
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.Scene).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.Scene);
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.Take).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.Take);
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.GenericLabel).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.GenericLabel);
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.Cam).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.Cam);
                context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.Iso).Index = GetDefaultIndexForKeyValueMetadata(MetadataType.Iso);

                // If Date is missing, it is added with index -2 and takes the profile id of the
                // None entry.
                if (context.KeyValueMetadatas.FirstOrDefault(x => x.MetadataType == MetadataType.Date) == null)
                {
                    context.KeyValueMetadatas.Add(new KeyValueMetadata() {MetadataType = MetadataType.Date, Name = "Date", Value = "MMDDYYYY", 
                        MetadataProfileId = context.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.None).MetadataProfileId, Index = -2});
                }

                // User-created entries are numbered after the built-ins in the order the query
                // returns them; three of them get 6, 7 and 8.
                var index = 6;
                foreach (var kvMetaData in context.KeyValueMetadatas.Where(x => x.MetadataType == MetadataType.UserCreated))
                {
                    kvMetaData.Index = index;
                    index++;
                }
            }
         
        }

        /// <summary>
        /// Ensures each storage has a connection record to every server and to the local
        /// controller, creating missing records as connected. Existing records, including
        /// disconnected ones, stay unchanged.
        /// </summary>
        private static void ValidateServerStorageConnections(TContextManager context)
        {
            // Guid.Parse throws a FormatException if the controller id string is not a valid GUID,
            // before any storage is visited.
            Guid localControllerGuid = Guid.Parse(AppBootstrapper.ControllerGuid);
            foreach (var storage in context.Storages)
            {
                foreach (var server in context.Servers)
                {
                    var serverStorageExists = context.ServerStorageConnections.Any(x => x.ServerId == server.Id && x.StorageId == storage.Id);

                    if (!serverStorageExists)
                    {
                        context.ServerStorageConnections.Add(new ServerStorageConnection()
                        {
                            AreConnected = true,
                            ServerId = server.Id,
                            StorageId = storage.Id
                        });
                    }
                }

                // The controller link is checked separately from the server loop, by comparing the
                // string form of ServerId with the configured id.
                var controllerStorageIsConnected = context.ServerStorageConnections.Any(x => x.ServerId.ToString() == AppBootstrapper.ControllerGuid && x.StorageId == storage.Id);

                if (!controllerStorageIsConnected)
                {
                    context.ServerStorageConnections.Add(new ServerStorageConnection()
                    {
                        AreConnected = true,
                        ServerId = localControllerGuid,
                        StorageId = storage.Id
                    });
                }
            }
        }

        /// <summary>
        /// Seeds the six built-in entries with indexes 0 to 5, then the None (-1) and Date (-2)
        /// entries, all tied to the given profile.
        /// </summary>
        private void AddSystemMetadata(TContextManager context, Guid metadataProfileId) {
            context.KeyValueMetadatas.Add(CreateDefaultKeyValueMetadata(metadataProfileId, MetadataType.Act, GetDefaultIndexForKeyValueMetadata(MetadataType.Act)));
            context.KeyValueMetadatas.Add(CreateDefaultKeyValueMetadata(metadataProfileId, MetadataType.Scene, GetDefaultIndexForKeyValueMetadata(MetadataType.Scene)));
            context.KeyValueMetadatas.Add(CreateDefaultKeyValueMetadata(metadataProfileId, MetadataType.Take, GetDefaultIndexForKeyValueMetadata(MetadataType.Take)));
            context.KeyValueMetadatas.Add(CreateDefaultKeyValueMetadata(metadataProfileId, MetadataType.GenericLabel, GetDefaultIndexForKeyValueMetadata(MetadataType.GenericLabel)));
            context.KeyValueMetadatas.Add(CreateDefaultKeyValueMetadata(metadataProfileId, MetadataType.Cam, GetDefaultIndexForKeyValueMetadata(MetadataType.Cam)));
            context.KeyValueMetadatas.Add(CreateDefaultKeyValueMetadata(metadataProfileId, MetadataType.Iso, GetDefaultIndexForKeyValueMetadata(MetadataType.Iso)));
            context.KeyValueMetadatas.Add(new KeyValueMetadata() { MetadataType = MetadataType.None, Name = "None", MetadataProfileId = metadataProfileId, Index = -1 });
            context.KeyValueMetadatas.Add(new KeyValueMetadata() { MetadataType = MetadataType.Date, Name = "Date", Value = "MMDDYYYY", MetadataProfileId = metadataProfileId, Index = -2 });
        }

        /// <summary>
        /// Builds a built-in entry named after its type, starting at value "0", with its value type
        /// and maximum length derived from the type.
        /// </summary>
        private KeyValueMetadata CreateDefaultKeyValueMetadata(Guid metadataProfileId, MetadataType metadataType, int index)
        {
            return new KeyValueMetadata()
            {
                MetadataType = metadataType,
                Name = metadataType.ToString(),
                MetadataValueType = GetMetadataValueType(metadataType),
                Value = "0",
                MetadataProfileId = metadataProfileId,
                ValueMaxChars = NamingHelper.GetValueMaxChars(metadataType, MetadataValueType.Counter),
                Index = index
            };
        }

        /// <summary>
        /// GenericLabel is a free label and Cam and Iso are fixed values; Act, Scene, Take and any
        /// other type are counters.
        /// </summary>
        private static MetadataValueType GetMetadataValueType(MetadataType metadataType)
        {
            if (metadataType == MetadataType.GenericLabel)
            {
                return MetadataValueType.FreeLabel;
            }
            if (metadataType == MetadataType.Cam || metadataType == MetadataType.Iso)
            {
                return MetadataValueType.Fixed;
            }
            return MetadataValueType.Counter;
        }
    }
}
