using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each record profile on the record profile settings page.
    /// </summary>
    public interface IRecordProfileViewModelFactory : IViewModelFactory<RecordProfile, IRecordProfileViewModel, IRecordProfileRepository>
    {
    }
}
