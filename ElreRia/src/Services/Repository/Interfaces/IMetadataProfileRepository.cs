/*
 * Repository for metadata profiles that also manages their key/value entries. It adds and deletes
 * entries, and updates an entry's value together with the naming elements that use it. It also
 * updates the show-on-main-UI setting and the colour, lists all entries across profiles, and
 * returns the highest entry index.
 */
using System.Collections;
using System.Collections.Generic;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IMetadataProfileRepository : IRepository< MetadataProfile >
    {
        void AddKeyValueMetadata(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata);
        void DeleteKeyValueMetadata(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata);
        void UpdateMetadataValueAndAllNamingElements(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata);
        void UpdateShowOnMainUi(MetadataProfile metadataProfile, KeyValueMetadata keyValueMetadata);
        void UpdateBackgroundColor(KeyValueMetadata keyValueMetadata);

        IEnumerable<KeyValueMetadata> GetKeyValueMetadataEntities();
        int GetKeyValueMetadataHighestIndex();
    }
}
