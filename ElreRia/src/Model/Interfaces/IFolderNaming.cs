/*
 * Folder naming scheme built from folder elements and linked to a collection of targets.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IFolderNaming : INaming< FolderElement >
    {
        ICollection<Target> Targets { get; set; }
    }
}
