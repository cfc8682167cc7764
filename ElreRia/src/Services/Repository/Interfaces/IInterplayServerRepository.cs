using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    /// <summary>
    /// Interplay server repository.
    /// </summary>
    [Singleton]
    public interface IInterplayServerRepository : IRepository<InterplayServer>
    {
    }
}
