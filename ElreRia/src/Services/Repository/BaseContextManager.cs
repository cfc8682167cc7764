/*
 * An abstract Entity Framework 6 context that exposes one DbSet per model type and replaces
 * SaveChanges with a version that logs any failure instead of throwing. After a failure it puts
 * every tracked entry back as it was loaded. The repositories hold this type directly, so their
 * saves run through that replacement.
 */
using System;
using System.Data.Entity;
using System.Linq;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository
{
    /// <summary>
    /// Subclasses only supply the connection string, which is handed unchanged to the DbContext
    /// constructor.
    /// </summary>
    public abstract class BaseContextManager : DbContext, IContextManager
    {
        protected BaseContextManager(string connectionString) : base(connectionString)
        {
        }

        public DbSet<ServerStorageConnection> ServerStorageConnections { get; set; }
        public DbSet<CheckInAafAction> CheckInAafActions { get; set; }
        public DbSet<Server> Servers { get; set; }
        public DbSet<Channel> Channels { get; set; }
        public DbSet<Storage> Storages { get; set; }
        public DbSet<Clipnaming> Clipnamings { get; set; }
        public DbSet<ChannelCounter> ChannelCounters { get; set; }
        public DbSet<WildRecordNaming> WildRecordNamings { get; set; }
        public DbSet<WildRecordElement> WildRecordElements { get; set; }
        public DbSet<ClipnamingElement> ClipnamingElements { get; set; }
        public DbSet<RecordProfile> RecordProfiles { get; set; }
        public DbSet<Tier> Tiers { get; set; }
        public DbSet<Target> Targets { get; set; }
        public DbSet<MetadataProfile> MetadataProfiles { get; set; }
        public DbSet<KeyValueMetadata> KeyValueMetadatas { get; set; }
        public DbSet<FolderNaming> FolderNamings { get; set; }
        public DbSet<FolderElement> FolderElements { get; set; }
        public DbSet<PersonalNote> PersonalNotes { get; set; }
        public DbSet<InterplayServer> InterplayServers { get; set; }
        public DbSet<FileAccelerationServer> FileAccelerationServers { get; set; }
        public DbSet<Group> Groups { get; set; }

        /// <summary>
        /// Declared with new, so it hides DbContext.SaveChanges rather than overriding it. A call
        /// through a DbContext-typed reference runs the base version, which throws. It returns
        /// nothing, so callers cannot tell whether the save succeeded.
        /// </summary>
        public new void SaveChanges()
        {
            try
            {
                base.SaveChanges();
            }
            catch (Exception ex)
            {
                // Pending changes are discarded after a failure so they are not tried again by the
                // next SaveChanges on this shared context.
                Logger.Error("Error saving to Database: ", ex);
                // ToList takes a snapshot first, because detaching or resetting entries changes
                // the tracker while it is being walked.
                foreach (var entry in ChangeTracker.Entries().ToList())
                {
                    if (entry.State == EntityState.Added)
                    {
                        // Detaching drops a never-saved entity from the context altogether.
                        entry.State = EntityState.Detached;
                    }
                    else if (entry.State == EntityState.Modified || entry.State == EntityState.Deleted)
                    {
                        // Copying the original values back makes the in-memory object match the
                        // database again before it is marked Unchanged. A failed delete therefore
                        // leaves the entity tracked and unchanged.
                        entry.CurrentValues.SetValues(entry.OriginalValues);
                        entry.State = EntityState.Unchanged;
                    }
                }
            }
        }
    }
}
