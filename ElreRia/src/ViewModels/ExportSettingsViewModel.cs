/*
 * Exports the current database settings to a file the user picks, without blocking the UI.
 * BrowseExportSettingsFile sets ExportSettingsFileFullPath, and ExportSettings starts a
 * BackgroundWorker whose DoWork builds the export database and serializes it to that path.
 * OnExportBackgroundWorkerComplete then posts a success or error message with an icon and clears
 * IsExporting. IsExporting, the chosen path and the worker's busy state together drive
 * CanExportSettings, so a second export cannot start while one is running.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using mResUILibrary.Media;
using ElreRia.Services;
using ElreRia.Properties;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using Binding = System.Windows.Data.Binding;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Generates an export file from the current database settings.
    /// </summary>
    public class ExportSettingsViewModel : Screen, IExportSettingsViewModel
    {
        /// <summary>
        /// Created once in the constructor and reused for every export, so its IsBusy state carries
        /// from one run to the next.
        /// </summary>
        private readonly BackgroundWorker _exportSettingsBackgroundWorker;
        private string _exportSettingsFilename;
        private BitmapSource _exportStatusIcon;
        private string _exportStatusMessage;
        private bool _isExporting;

        /// <summary>
        /// The Import/ExportDatabaseManager that we will be using
        /// to serialize our database to a text file.
        /// </summary>
        public IImportExportDatabaseManager ImportExportDatabaseManager { get; private set; }

        public ExportSettingsViewModel(IImportExportDatabaseManager importExportDatabaseManager)
        {
            ImportExportDatabaseManager = importExportDatabaseManager;

            // The handlers are wired once here, so each RunWorkerAsync call runs the same DoWork
            // and completion pair.
            _exportSettingsBackgroundWorker = new BackgroundWorker();
            _exportSettingsBackgroundWorker.DoWork += OnExportSettingsDoWork;
            _exportSettingsBackgroundWorker.RunWorkerCompleted += OnExportBackgroundWorkerComplete;
        }

        #region Public Methods

        /// <summary>
        /// Export the current Database value to an export settings file,
        /// that can be opened later to preview/import the settings to another machine.
        /// </summary>
        public void ExportSettings()
        {
            // Re-checking the guard here covers calls that do not come through the bound button,
            // such as a path that became invalid or a worker that is still busy.
            if (CanExportSettings)
            {
                IsExporting = true;
                ExportStatusMessage = "Exporting file...";
                // Clears the success or warning icon left by the previous run, so only the status
                // text shows while this export is in progress.
                ExportStatusIcon = null;

                // RunWorkerAsync throws if the worker is already busy; the IsBusy check in
                // CanExportSettings keeps that from happening.
                _exportSettingsBackgroundWorker.RunWorkerAsync();
            }
        }
        #endregion

        #region Public Properties

        public string ExportStatusMessage
        {
            get { return _exportStatusMessage; }
            set
            {
                if (value == _exportStatusMessage)
                {
                    return;
                }
                _exportStatusMessage = value;
                NotifyOfPropertyChange(() => ExportStatusMessage);
            }
        }
        /// <summary>
        /// This will hold the full path of the filename selected by the user,
        /// in the Export Browse dialog.
        /// </summary>
        public string ExportSettingsFileFullPath
        {
            get { return _exportSettingsFilename; }
            set
            {
                if (value == _exportSettingsFilename)
                {
                    return;
                }
                _exportSettingsFilename = value;
                NotifyOfPropertyChange(() => ExportSettingsFileFullPath);
                // CanExportSettings depends on the path, so the guard is re-announced whenever the
                // path changes, which lets the export button enable or disable.
                NotifyOfPropertyChange(() => CanExportSettings);
            }
        }
        public BitmapSource ExportStatusIcon
        {
            get { return _exportStatusIcon; }
            set
            {
                if (Equals(value, _exportStatusIcon))
                {
                    return;
                }
                _exportStatusIcon = value;
                NotifyOfPropertyChange(() => ExportStatusIcon);
            }
        }
        public bool IsExporting
        {
            get { return _isExporting; }
            set
            {
                if (value == _isExporting)
                {
                    return;
                }
                _isExporting = value;
                NotifyOfPropertyChange(() => IsExporting);
                // The guard also depends on IsExporting, so it is refreshed both when an export
                // starts and when it ends.
                NotifyOfPropertyChange(() => CanExportSettings);
            }
        }
        /// <summary>
        /// True if the user selected a valid path for the export settings, and
        /// if we aren't exporting.
        /// </summary>
        public bool CanExportSettings
        {
            // Under Caliburn.Micro's Can-prefix convention this guards the ExportSettings action.
            // All three conditions must hold: not exporting, a path PathHelper accepts, and an
            // idle worker.
            get { return !IsExporting && PathHelper.IsFileFullPathValid(ExportSettingsFileFullPath) 
                        && !_exportSettingsBackgroundWorker.IsBusy; }
            
        }
        #endregion

        #region Browse Folder Helpers

        /// <summary>
        /// Browse a settings file to use when exporting.
        /// </summary>
        public void BrowseExportSettingsFile()
        {
            string initialFilename;
            string initialDirectory;
            if (string.IsNullOrEmpty(ExportSettingsFileFullPath))
            {
                // With no earlier choice, the dialog proposes a name built from the machine's host
                // name (for host PC1 that is Settings_PC1) in the user's Desktop folder.
                initialFilename = string.Format("Settings_{0}", System.Net.Dns.GetHostName());
                initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
            else
            {
                // Reopening the dialog starts from the folder and base name of the last chosen
                // file.
                initialFilename = PathHelper.GetFilenameWithoutExtensionFromPath(ExportSettingsFileFullPath);
                initialDirectory = PathHelper.GetDirectoryFromPath(ExportSettingsFileFullPath);
            }

            var exportSaveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                Title = Resources.BrowseExportSettings_Title,
                CheckFileExists = false,
                OverwritePrompt = true,
                FileName = initialFilename,
                Filter = Resources.ImportExportSettings_FilterFile,
                SupportMultiDottedExtensions = false,
                InitialDirectory = initialDirectory
            };
            var result = exportSaveFileDialog.ShowDialog();
            // Only OK or Yes keep the new file; cancelling leaves the previous path, and with it
            // the guard state, unchanged.
            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
            {
                ExportSettingsFileFullPath = exportSaveFileDialog.FileName;
            }
        }
        #endregion

        #region Think off loop
        /// <summary>
        /// Runs on a worker thread. Any exception thrown during CreateExportDatabase or
        /// serialization is caught by the BackgroundWorker and handed to the completion handler as
        /// e.Error.
        /// </summary>
        private void OnExportSettingsDoWork(object sender, DoWorkEventArgs e)
        {
            DatabaseSerializer.SerializeDatabaseTo(ExportSettingsFileFullPath, ImportExportDatabaseManager.CreateExportDatabase());
        }

        private void OnExportBackgroundWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed export shows the exception message and the warning icon. Otherwise only the
            // file name, not the full path, appears in the success text.
            if (e.Error != null)
            {
                ExportStatusMessage = "Error while exporting file: " + e.Error.Message;
                ExportStatusIcon = new BitmapImage(new Uri(ImagesPath.WarningIcon, UriKind.Relative));
            }
            else
            {
                ExportStatusMessage = string.Format("File {0} exported with success!", System.IO.Path.GetFileName(ExportSettingsFileFullPath));
                ExportStatusIcon = new BitmapImage(new Uri(ImagesPath.ValidIcon, UriKind.Relative));
            }
            // IsExporting is reset last, after the status is set, which re-enables the export
            // guard.
            IsExporting = false;
        }
        #endregion


    }
}
