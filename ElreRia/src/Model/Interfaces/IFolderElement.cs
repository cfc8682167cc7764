/*
 * A metadata element that belongs to at most one folder naming, since its naming id is a nullable
 * Guid.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IFolderElement : IMetadataElement
    {
        Guid? FolderNamingId { get; set; }
        FolderNaming FolderNaming { get; set; }
    }
}
