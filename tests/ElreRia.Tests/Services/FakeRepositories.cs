/*
 * Keeps in memory every repository that the import and export manager and the check-in manager
 * take, so a test can seed data, run the service and read back what it stored. The generic base
 * holds entities in a locked list and hands out copies. Subclasses add separate lists for naming
 * elements, tiers and targets, or record calls such as channel counter initialisation and default
 * connection generation. Members with no in-memory behaviour throw NotSupportedException, so any
 * call to them fails the test at once. FakeRepositories creates one of each and passes them to a
 * new ImportExportDatabaseManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ElreRia.Services.Repository;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// Holds entities in memory in place of the database; members the services don't call throw.
    /// </summary>
    internal class FakeRepository<TEntity> : IRepository<TEntity>, IHaveEntitiesNotPersisted<TEntity>
    {
        /// <summary>
        /// Every access locks this list, because a service may change it from another thread while
        /// the test reads it, as happens in the check-in test.
        /// </summary>
        private readonly List<TEntity> _entities = new List<TEntity>();

        public List<TEntity> Entities
        {
            // Returns a copy taken under the lock, so a caller can enumerate it while a service
            // keeps adding or removing entities.
            get { lock (_entities) return _entities.ToList(); }
        }

        /// <summary>
        /// When this is set, DeleteAllEntities throws it before clearing anything, which lets a
        /// test make one repository fail.
        /// </summary>
        public Exception ThrowOnDeleteAll { get; set; }

        public void AddEntity(TEntity entity)
        {
            lock (_entities) _entities.Add(entity);
        }

        /// <summary>
        /// Does nothing, because the list holds the same objects the caller changed, so there is
        /// nothing to write back.
        /// </summary>
        public void UpdateEntity(TEntity entity)
        {
        }

        public void DeleteEntity(TEntity entity)
        {
            // Removes the first entity equal to the given one. When nothing matches, the list
            // stays as it was.
            lock (_entities) _entities.Remove(entity);
        }

        public void ImportEntityCollection(IEnumerable<TEntity> entities, bool deletePreviousEntities)
        {
            lock (_entities)
            {
                // With false the import appends, so an entity already present is kept twice.
                if (deletePreviousEntities)
                    _entities.Clear();
                _entities.AddRange(entities);
            }
        }

        /// <summary>
        /// Persisted and not-persisted entities aren't told apart here, so both getters return the
        /// same copy.
        /// </summary>
        public IEnumerable<TEntity> GetEntities() => Entities;

        public IEnumerable<TEntity> GetEntitiesNotPersisted() => Entities;

        public bool EntityNameAlreadyExists(TEntity entity) => throw new NotSupportedException();

        public void DeleteAllEntities()
        {
            // This is checked before the list is touched, so a repository set to fail keeps all
            // its entities.
            if (ThrowOnDeleteAll != null)
                throw ThrowOnDeleteAll;
            lock (_entities) _entities.Clear();
        }
    }

    /// <summary>
    /// Naming elements are held in their own list, apart from the namings, and a test reads them
    /// back from Elements.
    /// </summary>
    internal class FakeNamingRepository<TNaming, TElement> : FakeRepository<TNaming>, INamingRepository<TNaming, TElement>
        where TNaming : BaseNaming<TElement>
        where TElement : BaseMetadataElement, IMetadataElement
    {
        public List<TElement> Elements { get; } = new List<TElement>();

        /// <summary>
        /// Appends without locking and without a duplicate check.
        /// </summary>
        public void ImportElements(IEnumerable<TElement> elements) => Elements.AddRange(elements);

        public IEnumerable<TElement> GetAllMetadataElements() => Elements;

        public void RemoveMetadataElement(TNaming naming, TElement metadataElement) => throw new NotSupportedException();

        public void UpdateMetadataElement(TNaming naming, TElement metadataElement) => throw new NotSupportedException();
    }

    /// <summary>
    /// The empty subclasses only join the generic repository to the entity-specific interface that
    /// the manager's constructor asks for.
    /// </summary>
    internal class FakeStorageRepository : FakeRepository<Storage>, IStorageRepository
    {
    }

    internal class FakeGroupRepository : FakeRepository<Group>, IGroupRepository
    {
    }

    internal class FakeInterplayServerRepository : FakeRepository<InterplayServer>, IInterplayServerRepository
    {
    }

    internal class FakeFileAccelerationServerRepository : FakeRepository<FileAccelerationServer>, IFileAccelerationServerRepository
    {
    }

    internal class FakeFolderNamingRepository : FakeNamingRepository<FolderNaming, FolderElement>, IFolderNamingRepository
    {
    }

    internal class FakeWildRecordNamingRepository : FakeNamingRepository<WildRecordNaming, WildRecordElement>, IWildRecordNamingRepository
    {
    }

    internal class FakeClipnamingRepository : FakeNamingRepository<Clipnaming, ClipnamingElement>, IClipnamingRepository
    {
        public void UpdateClipNamingElement(ClipnamingElement clipnamingElement) => throw new NotSupportedException();
    }

    internal class FakePersonalNoteRepository : FakeRepository<PersonalNote>, IPersonalNoteRepository
    {
        public PersonalNote GetPersonalNote(Guid personalNoteId) => throw new NotSupportedException();
    }

    internal class FakeServerRepository : FakeRepository<Server>, IServerRepository
    {
        public void AddChannelsForServer(Server server, int numberChannelsToBeAdded) => throw new NotSupportedException();
        public void DeleteChannelsForServer(Server server, int numberChannelsToBeRemoved) => throw new NotSupportedException();
        public bool ServerAlreadyExists(Server server) => throw new NotSupportedException();
        public void OrderChannelsByServer() => throw new NotSupportedException();
        public void OrderChannelsByColor() => throw new NotSupportedException();
        public void OrderChannelsByName() => throw new NotSupportedException();
        public int GetServerOneBasedIndex(Server server) => throw new NotSupportedException();
    }

    internal class FakeRecordProfileRepository : FakeRepository<RecordProfile>, IRecordProfileRepository
    {
        /// <summary>
        /// Tiers and targets imported with the record profiles land in these lists, apart from the
        /// profiles themselves.
        /// </summary>
        public List<Tier> Tiers { get; } = new List<Tier>();
        public List<Target> Targets { get; } = new List<Target>();

        public void ImportTiersAndTargets(IEnumerable<Tier> tiers, IEnumerable<Target> targets)
        {
            Tiers.AddRange(tiers);
            Targets.AddRange(targets);
        }

        public void AddTierToRecordProfile(RecordProfile recordProfile, Tier tier) => throw new NotSupportedException();
        public void AddTargetToRecordProfile(Tier tier, Target target) => throw new NotSupportedException();
        public void UpdateTier(Tier tier) => throw new NotSupportedException();
        public void UpdateTarget(Target target) => throw new NotSupportedException();
        public void DeleteTier(Tier tier) => throw new NotSupportedException();
        public void DeleteTarget(Target target) => throw new NotSupportedException();
        public RecordProfile GetRecordProfileForTier(Guid tierId) => throw new NotSupportedException();
        public RecordProfile GetRecordProfileForTarget(Guid targetId) => throw new NotSupportedException();
    }

    internal class FakeMetadataProfileRepository : FakeRepository<MetadataProfile>, IMetadataProfileRepository
    {
        public void AddKeyValueMetadata(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void DeleteKeyValueMetadata(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void UpdateMetadataValueAndAllNamingElements(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void UpdateShowOnMainUi(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void UpdateBackgroundColor(KeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public IEnumerable<KeyValueMetadata> GetKeyValueMetadataEntities() => throw new NotSupportedException();
        public int GetKeyValueMetadataHighestIndex() => throw new NotSupportedException();
    }

    internal class FakeChannelCounterRepository : FakeRepository<ChannelCounter>, IChannelCounterRepository
    {
        /// <summary>
        /// Records each channel passed in, in call order, so a test can check that counters were
        /// initialised for the exact channel object imported.
        /// </summary>
        public List<IChannel> ChannelsInitialized { get; } = new List<IChannel>();

        public void InitializeAllChannelCounters(IChannel channel) => ChannelsInitialized.Add(channel);

        public void SetCounter(IKeyValueMetadata keyValueMetadata, IChannel channel, int counter)
        {
            // Each call adds a new entry, even for a channel and metadata pair that already has
            // one.
            AddEntity(new ChannelCounter { KeyValueMetadataId = keyValueMetadata.Id, ChannelId = channel.Id, Counter = counter });
        }

        /// <summary>
        /// The counter set for the channel and metadata, or 0 when none is.
        /// </summary>
        public int GetNextChannelCounterValue(IKeyValueMetadata keyValueMetadata, IChannel channel)
        {
            // The first matching entry wins. For example, after SetCounter(m, c, 5) and then
            // SetCounter(m, c, 8), this returns 5. With no entry it returns 0.
            return Entities.FirstOrDefault(x => x.ChannelId == channel.Id && x.KeyValueMetadataId == keyValueMetadata.Id)?.Counter ?? 0;
        }

        public void DeleteAllChannelCountersFor(IChannel channel) => throw new NotSupportedException();
        public void InitializeAllChannelCounters(IKeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void DeleteAllChannelCountersFor(IKeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
        public void IncrementAllChannelCounterFor(IChannel channel) => throw new NotSupportedException();
        public void ResetAllChannelCounterFor(IKeyValueMetadata keyValueMetadata) => throw new NotSupportedException();
    }

    internal class FakeServerStorageConnectionRepository : FakeRepository<ServerStorageConnection>, IServerStorageConnectionRepository
    {
        /// <summary>
        /// Counts calls, so a test can check that the default connections were generated exactly
        /// once.
        /// </summary>
        public int DefaultConnectionsGenerated { get; private set; }

        public void GenerateDefaultServerStorageConnections() => DefaultConnectionsGenerated++;

        public void InitializeServerConnections(IServer server) => throw new NotSupportedException();
        public void InitializeStorageConnections(IStorage storage) => throw new NotSupportedException();
        public void DeleteServerConnections(IServer server) => throw new NotSupportedException();
        public void DeleteStorageConnections(IStorage storage) => throw new NotSupportedException();
    }

    internal class FakeCheckInAafActionRepository : FakeRepository<CheckInAafAction>, ICheckInAafActionRepository
    {
        /// <summary>
        /// Deleted actions are also recorded here under their own lock, so the check-in test can
        /// see which actions the manager dropped after they left the entity list.
        /// </summary>
        private readonly List<CheckInAafAction> _deleted = new List<CheckInAafAction>();

        public List<CheckInAafAction> Deleted
        {
            get { lock (_deleted) return _deleted.ToList(); }
        }

        /// <summary>
        /// Goes through ImportEntityCollection without clearing, so it appends under the same lock.
        /// </summary>
        public void AddRange(IEnumerable<CheckInAafAction> checkInAafActions) => ImportEntityCollection(checkInAafActions, false);

        public void DeleteAllEntities(IEnumerable<CheckInAafAction> checkInAafAction)
        {
            // ToList evaluates the given sequence once before deleting starts, so a lazy query
            // over this repository isn't re-run while entities are being removed.
            foreach (var action in checkInAafAction.ToList())
            {
                DeleteEntity(action);
                // An action is recorded as deleted even if it wasn't in the repository, because
                // DeleteEntity doesn't report a miss.
                lock (_deleted) _deleted.Add(action);
            }
        }
    }

    /// <summary>
    /// A context that is never opened: the import of a current export doesn't touch it.
    /// </summary>
    internal class UnopenedContextManager : BaseContextManager
    {
        /// <summary>
        /// The base class is given a connection string whose data source names no server.
        /// </summary>
        public UnopenedContextManager() : base("Data Source=(no server)")
        {
        }
    }

    /// <summary>
    /// All the repositories the import and export manager takes, in memory.
    /// </summary>
    internal class FakeRepositories
    {
        /// <summary>
        /// Each repository is created once and kept for the object's lifetime, so a test reads back
        /// the same objects the manager wrote into.
        /// </summary>
        public FakeStorageRepository Storages { get; } = new FakeStorageRepository();
        public FakeServerRepository Servers { get; } = new FakeServerRepository();
        public FakeRecordProfileRepository RecordProfiles { get; } = new FakeRecordProfileRepository();
        public FakeMetadataProfileRepository MetadataProfiles { get; } = new FakeMetadataProfileRepository();
        public FakeClipnamingRepository Clipnamings { get; } = new FakeClipnamingRepository();
        public FakeFolderNamingRepository FolderNamings { get; } = new FakeFolderNamingRepository();
        public FakeChannelCounterRepository ChannelCounters { get; } = new FakeChannelCounterRepository();
        public FakeWildRecordNamingRepository WildRecordNamings { get; } = new FakeWildRecordNamingRepository();
        public FakePersonalNoteRepository PersonalNotes { get; } = new FakePersonalNoteRepository();
        public FakeServerStorageConnectionRepository ServerStorageConnections { get; } = new FakeServerStorageConnectionRepository();
        public FakeInterplayServerRepository InterplayServers { get; } = new FakeInterplayServerRepository();
        public FakeCheckInAafActionRepository CheckInAafActions { get; } = new FakeCheckInAafActionRepository();
        public FakeFileAccelerationServerRepository FileAccelerationServers { get; } = new FakeFileAccelerationServerRepository();
        public FakeGroupRepository Groups { get; } = new FakeGroupRepository();

        /// <summary>
        /// The repositories are passed in the manager's constructor order. Each call makes a new
        /// manager and a new context but reuses these repositories, so state carries over between
        /// managers made from one instance.
        /// </summary>
        public ImportExportDatabaseManager CreateManager()
        {
            return new ImportExportDatabaseManager(new UnopenedContextManager(), Storages, Servers, RecordProfiles,
                MetadataProfiles, Clipnamings, FolderNamings, ChannelCounters, WildRecordNamings, PersonalNotes,
                ServerStorageConnections, InterplayServers, CheckInAafActions, FileAccelerationServers, Groups);
        }
    }
}
