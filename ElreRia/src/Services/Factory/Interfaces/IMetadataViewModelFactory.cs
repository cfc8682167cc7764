using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each metadata profile on the metadata profile settings page.
    /// </summary>
    public interface IMetadataViewModelFactory : IViewModelFactory<MetadataProfile, IMetadataProfileViewModel, IMetadataProfileRepository>
    {
    }
}
