using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of the wild record naming on its settings page.
    /// </summary>
    public interface IWildRecordNamingViewModelFactory : IViewModelFactory<WildRecordNaming, IWildRecordNamingViewModel, IWildRecordNamingRepository>
    {
    }
}
