/*
 * Database context contract: it exposes one Entity Framework DbSet per stored entity type and a
 * SaveChanges call. Through IObjectContextAdapter it also gives access to the underlying
 * ObjectContext. Adds, edits and removals made on these sets stay pending in the context until
 * SaveChanges writes them.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IContextManager : IObjectContextAdapter
    {
        DbSet< Server > Servers { get; set; }
        DbSet< Storage > Storages { get; set; }
        DbSet< Channel >Channels { get; set; }

        DbSet< Clipnaming > Clipnamings { get; set; }
        DbSet< ClipnamingElement > ClipnamingElements { get; set; }

        DbSet< RecordProfile > RecordProfiles { get; set; }
        DbSet< Tier > Tiers { get; set; }
        DbSet< Target > Targets { get; set; }

        DbSet< ChannelCounter > ChannelCounters { get; set;  }

        DbSet< WildRecordNaming > WildRecordNamings { get; set; }
        DbSet< WildRecordElement > WildRecordElements { get; set;  }


        DbSet< MetadataProfile > MetadataProfiles { get; set; }
        DbSet< KeyValueMetadata > KeyValueMetadatas { get; set; }

        DbSet< FolderNaming > FolderNamings { get; set;  }
        DbSet< FolderElement > FolderElements { get; set; }

        DbSet< PersonalNote > PersonalNotes { get; set;  }

        DbSet< InterplayServer > InterplayServers { get; set; }
        /// <summary>
        /// Holds the server-to-storage link records managed by IServerStorageConnectionRepository.
        /// </summary>
        DbSet< ServerStorageConnection > ServerStorageConnections { get; set;  }
        DbSet< CheckInAafAction > CheckInAafActions { get; set;  }

        DbSet< FileAccelerationServer > FileAccelerationServers { get; set;  }

        /// <summary>
        /// Returns void, unlike DbContext.SaveChanges, which returns the number of affected
        /// entries, so callers get no count.
        /// </summary>
        void SaveChanges();
    }
}
