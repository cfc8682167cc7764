/*
 * One element of a folder naming template, tied to its FolderNaming by an optional id.
 */
namespace ElreRia.Model
{
    #region

    using System;

    #endregion

    public class FolderElement : BaseMetadataElement, Interfaces.IFolderElement
    {
        /// <summary>
        /// Nullable, so an element can exist without a parent naming.
        /// </summary>
        public Guid? FolderNamingId { get; set; }
        public virtual FolderNaming FolderNaming { get; set; }
    }
}
