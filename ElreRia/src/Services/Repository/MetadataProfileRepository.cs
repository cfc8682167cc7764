/*
 * Stores metadata profiles and their KeyValueMetadata entries in the shared context. Most changes
 * to an entry load the stored row by Id, save once, and then publish an event on the UI thread
 * that names the change. Deleting an entry removes the clip naming, folder and wild record
 * elements that point to it through KeyValueMetadataId, and updating its value rewrites them.
 * Import and delete-all clear entries and profiles together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository
{
    public class MetadataProfileRepository : BaseRepository<MetadataProfile>, IMetadataProfileRepository
    {
        public MetadataProfileRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }

        /// <summary>
        /// The entry is saved as part of the profile's collection: marking the profile Modified and
        /// saving writes the new entry along with it.
        /// </summary>
        public void AddKeyValueMetadata(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata)
        {
            metadataProfile.MetadataCollection.Add(keyValueMetadata);
            ContextManager.Entry(metadataProfile).State = EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<KeyValueMetadata>(keyValueMetadata));
        }

        public void DeleteKeyValueMetadata(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata)
        {
            // First throws when no stored entry has this Id, before anything is removed.
            var dbKeyValueMetadata = ContextManager.KeyValueMetadatas.First(x => x.Id == keyValueMetadata.Id);

            foreach (var clipnamingElement in ContextManager.ClipnamingElements.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                ContextManager.Set<ClipnamingElement>().Remove(clipnamingElement);
            }
            foreach (var folderElement in ContextManager.FolderElements.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                ContextManager.Set<FolderElement>().Remove(folderElement);
            }
            foreach (var wildRecordElement in ContextManager.WildRecordElements.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                ContextManager.Set<WildRecordElement>().Remove(wildRecordElement);
            }

            // The stored row is deleted, not the passed object. The element removals, the deletion
            // and the profile update are all written by one save.
            ContextManager.Entry(dbKeyValueMetadata).State = EntityState.Deleted;
            ContextManager.Entry(metadataProfile).State = EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<KeyValueMetadata>(keyValueMetadata));
        }

        public void UpdateMetadataValueAndAllNamingElements(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata)
        {
            // Marking the stored row Modified writes all of its current values. Each naming
            // element that references the entry then receives the passed entry's Value, so every
            // matching clip naming, folder and wild record element ends up with the same Value.
            var dbKeyValueMetadata = ContextManager.KeyValueMetadatas.First(x => x.Id == keyValueMetadata.Id);
            ContextManager.Entry(dbKeyValueMetadata).State = EntityState.Modified;

            foreach (var clipnamingElement in ContextManager.ClipnamingElements.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                clipnamingElement.Value = keyValueMetadata.Value;
            }
            foreach (var folderElement in ContextManager.FolderElements.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                folderElement.Value = keyValueMetadata.Value;
            }
            foreach (var wildRecordElement in ContextManager.WildRecordElements.Where(x => x.KeyValueMetadataId == keyValueMetadata.Id))
            {
                wildRecordElement.Value = keyValueMetadata.Value;
            }

            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityPropertyChanged<KeyValueMetadata>(keyValueMetadata, "Value"));
        }

        public void UpdateShowOnMainUi(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata)
        {
            // Saves the stored row as Modified and reports the change under the property name
            // IsReadOnly.
            var dbKeyValueMetadata = ContextManager.KeyValueMetadatas.First(x => x.Id == keyValueMetadata.Id);
            ContextManager.Entry(dbKeyValueMetadata).State = EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityPropertyChanged<KeyValueMetadata>(keyValueMetadata, "IsReadOnly"));
        }

        public void UpdateBackgroundColor(KeyValueMetadata keyValueMetadata)
        {
            var dbKeyValueMetadata = ContextManager.KeyValueMetadatas.First(x => x.Id == keyValueMetadata.Id);
            ContextManager.Entry(dbKeyValueMetadata).State = EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityPropertyChanged<KeyValueMetadata>(keyValueMetadata, "BackgroundColor"));
        }

        /// <summary>
        /// The query is deferred: it returns entries sorted by Index with MetadataType None left
        /// out, and it runs again each time it is enumerated.
        /// </summary>
        public IEnumerable<KeyValueMetadata> GetKeyValueMetadataEntities()
        {
            return ContextManager.Set<KeyValueMetadata>().OrderBy(x => x.Index).Where(x => x.MetadataType != MetadataType.None);
        }

        public int GetKeyValueMetadataHighestIndex()
        {
            // Max over an empty KeyValueMetadata set throws instead of returning 0.
            return ContextManager.Set<KeyValueMetadata>().Max(x => x.Index);
        }

        public override void ImportEntityCollection(IEnumerable<MetadataProfile> entities, bool deletePreviousEntities)
        {
             // Entries are cleared along with profiles, and the new profiles are added in one
             // range and written by a single save.
             if (deletePreviousEntities)
            {
                ContextManager.Set<KeyValueMetadata>().RemoveRange(ContextManager.Set<KeyValueMetadata>());
                ContextManager.Set<MetadataProfile>().RemoveRange(ContextManager.Set<MetadataProfile>());
            }
            ContextManager.Set<MetadataProfile>().AddRange(entities);
            ContextManager.SaveChanges();
        }

        public override void DeleteAllEntities()
        {
            // Clears entries as well as profiles, so no KeyValueMetadata remains; both are removed
            // in one save.
            ContextManager.Set<KeyValueMetadata>().RemoveRange(ContextManager.Set<KeyValueMetadata>());
            ContextManager.Set<MetadataProfile>().RemoveRange(ContextManager.Set<MetadataProfile>());
            ContextManager.SaveChanges();
        }
    }
}
