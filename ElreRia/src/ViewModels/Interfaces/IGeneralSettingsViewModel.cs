/*
 * Singleton named screen that also exposes the general settings. It adds log export, clearing of
 * all settings, and combo-box collections with selections for recording speed mode and relink
 * target format.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IGeneralSettingsViewModel : INamedViewModel, IGeneralSettings
    {
        void ExportLogs();

        void ClearAllSettings();

        BindableCollection<ShowRecordingSpeedModeComboboxSelection> RecordingSpeedModeCollection { get; }

        ShowRecordingSpeedModeComboboxSelection RecordingSpeedModeSelected { get; set; }

        BindableCollection<string> AMARelinkTargetFormatCollection { get; }
        string AMARelinkTargetFormatSelected { get; set; }
    }
}
