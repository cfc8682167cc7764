using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    /// <summary>
    /// Storage repository; also lists the storages as saved in the database.
    /// </summary>
    [Singleton]
    public interface IStorageRepository : IRepository<Storage>, IHaveEntitiesNotPersisted<Storage>
    {
    }
}
