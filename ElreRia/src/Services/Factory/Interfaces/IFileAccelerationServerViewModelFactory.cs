using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each file acceleration server on its settings page.
    /// </summary>
    public interface IFileAccelerationServerViewModelFactory : IViewModelFactory<FileAccelerationServer, IFileAccelerationServerViewModel, IFileAccelerationServerRepository>
    {
    }
}
