using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each server on the server settings page.
    /// </summary>
    public interface IServerViewModelFactory : IViewModelFactory<Server, IServerViewModel, IServerRepository>
    {
    }
}
