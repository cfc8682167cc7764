/*
 * Declares an import wizard page where the user picks which groups of settings to import, each
 * with a bindable selected flag, plus enabled flags and checkbox texts for servers and metadata
 * profiles.
 */
using Caliburn.Micro;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface ISecondImportSettingsViewModel : IWizardPageViewModel
    {
        bool IsServersSelected { get; set; }
        bool IsStoragesSelected { get; set; }
        bool IsRecordProfilesSelected { get; set; }
        bool IsPersonalNotesSelected { get; set; }
        bool IsMetadataProfileAndNamingsSelected { get; set; }
        bool IsGeneralSettingsSelected { get; set; }

        bool IsMetadataProfileAndNamingsEnabled { get; set; }
        bool IsServersEnabled { get; set; }

        string MetadataProfileAndNamingsCheckboxText { get; }
        string ServerCheckboxText { get; }

        /// <summary>
        /// Caliburn.Micro matches CanSelectAll to SelectAll by name and uses it as that action's
        /// guard.
        /// </summary>
        bool CanSelectAll { get; }

        void SelectAll();
    }
}
