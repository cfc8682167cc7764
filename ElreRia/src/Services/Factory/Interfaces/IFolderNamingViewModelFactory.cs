using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each folder naming on the folder naming settings page.
    /// </summary>
    public interface IFolderNamingViewModelFactory : IViewModelFactory<FolderNaming, IFolderNamingViewModel, IFolderNamingRepository>
    {
    }
}
