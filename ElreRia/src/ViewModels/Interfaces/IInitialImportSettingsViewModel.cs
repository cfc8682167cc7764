/*
 * Singleton wizard page for browsing to a settings file to import, with a status message.
 */
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IInitialImportSettingsViewModel : IWizardPageViewModel
    {
        string StatusMessage { get; }
        void BrowseImportSettingsFile();
        string ImportSettingsFileFullPath { get; set; }
    }
}
