using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each channel group on the group settings page.
    /// </summary>
    public interface IGroupViewModelFactory : IViewModelFactory<Group, IGroupViewModel, IGroupRepository>
    {
    }
}
