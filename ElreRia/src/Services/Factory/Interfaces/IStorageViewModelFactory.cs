using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each storage on the storage settings page.
    /// </summary>
    public interface IStorageViewModelFactory : IViewModelFactory<Storage, IStorageViewModel, IStorageRepository>
    {
    }
}
