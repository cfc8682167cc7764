/*
 * Combines the import wizard and the export settings view models into one settings page, exposed
 * under a fixed display name. Both are injected through the constructor and are only ever set
 * there.
 */
using ElreRia.ViewModels.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace ElreRia.ViewModels
{
    public class ImportExportSettingsViewModel : BaseSettingsViewModel, IImportExportSettingsViewModel
    {
        #region private members

        private IExportSettingsViewModel _exportSettingsViewModel;
        private IImportSettingsViewModel _importSettingsViewModel;

        #endregion

        public ImportExportSettingsViewModel(IImportSettingsViewModel importSettingsViewModel, IExportSettingsViewModel exportSettingsViewModel)
        {
            ImportSettingsViewModel = importSettingsViewModel;
            ExportSettingsViewModel = exportSettingsViewModel;
        }

        [IgnoreCanDystroyCheck]
        public IImportSettingsViewModel ImportSettingsViewModel
        {
            get { return _importSettingsViewModel; }
            private set
            {
                // Equals lets a repeat assignment of the same instance skip the change
                // notification. Since the setter is private, the constructor is the only caller.
                if (Equals(value, _importSettingsViewModel))
                    return;

                _importSettingsViewModel = value;
                NotifyOfPropertyChange(() => ImportSettingsViewModel);
            }
        }

        [IgnoreCanDystroyCheck]
        public IExportSettingsViewModel ExportSettingsViewModel
        {
            get { return _exportSettingsViewModel; }
            private set
            {
                if (Equals(value, _exportSettingsViewModel))
                    return;

                _exportSettingsViewModel = value;
                NotifyOfPropertyChange(() => ExportSettingsViewModel);
            }
        }

        public string Name
        {
            get { return "Import and Export Settings"; }
        }
    }
}
