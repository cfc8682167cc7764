using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    /// <summary>
    /// Folder naming repository.
    /// </summary>
    [Singleton]
    public interface IFolderNamingRepository : INamingRepository<FolderNaming, FolderElement>
    {
    }
}
