using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    /// <summary>
    /// Wild record naming repository.
    /// </summary>
    [Singleton]
    public interface IWildRecordNamingRepository : INamingRepository<WildRecordNaming, WildRecordElement>
    {
    }
}
