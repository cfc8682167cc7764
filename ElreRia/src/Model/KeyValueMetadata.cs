/*
 * One metadata entry of a MetadataProfile, which clip naming, folder and wild record elements and
 * channels can refer to. The constructor makes each collection empty, marks the entry read-only
 * and gives it the default metadata background color.
 */
namespace ElreRia.Model
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Caliburn.Micro;
    using Interfaces;
    using Utils;

    #endregion

    public class KeyValueMetadata : BaseEntity, IKeyValueMetadata
    {
        #region Constructors

        public KeyValueMetadata()
        {
            ClipnamingElements = new List<ClipnamingElement>();
            FolderElements = new List<FolderElement>();
            WildRecordElements = new List<WildRecordElement>();
            Channels = new List<Channel>();
            // MetadataType still holds its default enum value at this point, so Name is that
            // default's text. Setting MetadataType later does not update Name.
            Name = MetadataType.ToString();
            IsReadOnly = true;
            BackgroundColor = ColorUtils.DefaultMetadataBackgroundColor;
        }

        #endregion

        public virtual MetadataProfile MetadataProfile { get; set; }
        /// <summary>
        /// Key of the owning profile. It is a non-nullable Guid, unlike FolderNamingId, so every
        /// entry must belong to a profile.
        /// </summary>
        public Guid MetadataProfileId { get; set; }
        public virtual ICollection<ClipnamingElement> ClipnamingElements { get; set; }
        public virtual ICollection<FolderElement> FolderElements { get; set; }
        public virtual ICollection<WildRecordElement> WildRecordElements { get; set; }
        public virtual ICollection<Channel> Channels { get; set; }
        public string Value { get; set; }
        public MetadataType MetadataType { get; set; }
        public MetadataValueType MetadataValueType { get; set; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Starts at 0, and nothing in this class checks Value against it.
        /// </summary>
        public int ValueMaxChars { get; set; }
        public string BackgroundColor { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
    }
}
