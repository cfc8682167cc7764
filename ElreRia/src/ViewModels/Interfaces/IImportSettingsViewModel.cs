using Caliburn.Micro;

namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The import wizard: Back and Next are allowed by their guards.
    /// </summary>
    public interface IImportSettingsViewModel : IWizardConductorViewModel, IScreen
    {
        bool CanGoToBackView { get; }
        bool CanGoToNextView { get; }
    }
}
