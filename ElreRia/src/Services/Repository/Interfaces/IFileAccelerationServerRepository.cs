using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    /// <summary>
    /// File acceleration server repository.
    /// </summary>
    [Singleton]
    public interface IFileAccelerationServerRepository : IRepository<FileAccelerationServer>
    {
    }
}
