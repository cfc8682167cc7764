using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    /// <summary>
    /// Channel group repository; also lists the groups as saved in the database.
    /// </summary>
    [Singleton]
    public interface IGroupRepository : IRepository<Group>, IHaveEntitiesNotPersisted<Group>
    {
    }
}
