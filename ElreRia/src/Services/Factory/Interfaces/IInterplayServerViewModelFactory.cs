using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each asset-management server on its settings page.
    /// </summary>
    public interface IInterplayServerViewModelFactory : IViewModelFactory<InterplayServer, IInterplayServerViewModel, IInterplayServerRepository>
    {
    }
}
