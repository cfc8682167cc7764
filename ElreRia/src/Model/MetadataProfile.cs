/*
 * An ordered profile that owns a list of KeyValueMetadata entries.
 */
namespace ElreRia.Model
{
    #region

    using System.Collections.Generic;

    #endregion

    public class MetadataProfile : Interfaces.OrderedEntity, Interfaces.IMetadataProfile
    {
        public MetadataProfile()
        {
            // Starts empty so entries can be added straight away; the setter can replace the list.
            MetadataCollection = new List<KeyValueMetadata>();
        }

        public virtual ICollection<KeyValueMetadata> MetadataCollection { get; set; }
    }
}
