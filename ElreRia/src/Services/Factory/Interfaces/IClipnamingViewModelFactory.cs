using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each clip naming on the clip naming settings page.
    /// </summary>
    public interface IClipnamingViewModelFactory : IViewModelFactory<Clipnaming, IClipnamingViewModel, IClipnamingRepository>
    {
    }
}
