/*
 * Backs the general settings page. Most properties read and write one entry of the
 * Settings.Default store and save it at once; a few also publish an event or refresh tooltips.
 * Three combo boxes each pair a fixed option list with a selected item, and the selected item's
 * setter writes through to the matching stored setting; the constructor picks the initial item
 * from the stored value. Exporting logs and clearing all settings each run on their own
 * BackgroundWorker: the button is disabled and the wait cursor shown before the work starts, and
 * the completion handler restores the cursor and reports the outcome. Clearing first backs the
 * database up to a timestamped folder under the user's application data, then deletes it, resets
 * the general settings and restarts the application.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using mResUILibrary.Helpers;
using ElreRia.Events;
using ElreRia.Migrations;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using MessageBox = mResUILibrary.Helpers.MessageBoxHelper;
using Mouse = System.Windows.Input.Mouse;

namespace ElreRia.ViewModels
{
    //Gets the current ElreRia.Properties.Settings settings and let's the user view them ad change them
    public class GeneralSettingsViewModel : BaseSettingsViewModel, IGeneralSettingsViewModel, IGeneralSettings
    {
        /// <summary>
        /// One worker per long action, so each action's IsBusy check guards only against
        /// re-entering that same action.
        /// </summary>
        private readonly BackgroundWorker _clearAllSettingsBackgroundWorker;
        private readonly BackgroundWorker _exportLogsBackgroundWorker;
        /// <summary>
        /// Option strings for the relink format combo. The stored setting is matched against these
        /// in the constructor, so they must equal the saved text exactly.
        /// </summary>
        private static string AMARelinkTargetFormatNone = "None";
        private static string AMARelinkTargetFormatOP1a = "OP1a";
        private static string AMARelinkTargetFormatMOV = "MOV";

        /// <summary>
        /// Option strings for the shortcut button combo, matched against the stored setting the
        /// same way.
        /// </summary>
        private static string RecordingShortcutButtonChunking = "Chunking";
        private static string RecordingShortcutButtonSeamless = "Seamless";
        private bool _canClearAllSettings = true;
        private bool _canExportLogs = true;
        private ShowRecordingSpeedModeComboboxSelection _recordingSpeedModeSelected;
        /// <summary>
        /// These defaults are overwritten in the constructor by the stored values.
        /// </summary>
        private string _amaRelinkTargetFormatSelected = AMARelinkTargetFormatNone;
        private string _recordingShortcutButtonSelected = RecordingShortcutButtonSeamless;

        /// <summary>
        /// Serves as the Caliburn guard for the ClearAllSettings action. A change also refreshes
        /// ClearAllSettingsLabel, which is computed from this flag.
        /// </summary>
        public bool CanClearAllSettings
        {
            get { return _canClearAllSettings; }
            set
            {
                if (value == _canClearAllSettings)
                    return;
                _canClearAllSettings = value;
                NotifyOfPropertyChange(() => CanClearAllSettings);
                NotifyOfPropertyChange(() => ClearAllSettingsLabel);
            }
        }

        /// <summary>
        /// Guard for the ExportLogs action; a change also refreshes ExportLogsLabel, which reads
        /// this flag.
        /// </summary>
        public bool CanExportLogs
        {
            get { return _canExportLogs; }
            set
            {
                if (value == _canExportLogs)
                    return;
                _canExportLogs = value;
                NotifyOfPropertyChange(() => CanExportLogs);
                NotifyOfPropertyChange(() => ExportLogsLabel);
            }
        }

        public string ExportLogsLabel
        {
            get { return CanExportLogs ? "Export Logs" : "Exporting Logs..."; }
        }

        public string ClearAllSettingsLabel
        {
            get { return CanClearAllSettings ? "Clear Settings" : "Deleting all Settings..."; }
        }

        public IImportExportDatabaseManager ImportExportDatabaseManager { get; private set; }
        public IEventAggregator EventAggregator { get; }

        public GeneralSettingsViewModel(IImportExportDatabaseManager importExportDatabaseManager, IEventAggregator eventAggregator)
        {
            ImportExportDatabaseManager = importExportDatabaseManager;
            EventAggregator = eventAggregator;

            _exportLogsBackgroundWorker = new BackgroundWorker();
            _exportLogsBackgroundWorker.DoWork += OnExportLogsDoWork;
            _exportLogsBackgroundWorker.RunWorkerCompleted += OnExportLogsWorkerCompleted;

            _clearAllSettingsBackgroundWorker = new BackgroundWorker();
            _clearAllSettingsBackgroundWorker.DoWork += OnClearAllSettingsDoWork;
            _clearAllSettingsBackgroundWorker.RunWorkerCompleted += OnClearAllSettingsRunWorkerCompleted;

            RecordingSpeedModeCollection = new BindableCollection<ShowRecordingSpeedModeComboboxSelection>
            {
                new ShowRecordingSpeedModeComboboxSelection(Model.ShowRecordingSpeedMode.Always, "Always"),
                new ShowRecordingSpeedModeComboboxSelection(Model.ShowRecordingSpeedMode.OnlyBelowRealTime, "Only when below real time"),
                new ShowRecordingSpeedModeComboboxSelection(Model.ShowRecordingSpeedMode.Never, "Never")
            };

            // First throws InvalidOperationException if the stored integer matches none of the
            // three options. Assigning the selection also writes the same value back to the store
            // and saves it.
            RecordingSpeedModeSelected = RecordingSpeedModeCollection.First(x => x.IntValue == ShowRecordingSpeedMode);

            AMARelinkTargetFormatCollection = new BindableCollection<string>
            {
                AMARelinkTargetFormatNone,
                AMARelinkTargetFormatOP1a,
                AMARelinkTargetFormatMOV
            };

            // Exact string lookup; a stored format other than the three option strings makes First
            // throw.
            AMARelinkTargetFormatSelected = AMARelinkTargetFormatCollection
                .First(x => x == AMARelinkTargetFormat);

            RecordingShortcutButtonCollection = new BindableCollection<string>
            {
                RecordingShortcutButtonSeamless,
                RecordingShortcutButtonChunking
            };

            RecordingShortcutButtonSelected = RecordingShortcutButtonCollection
                .First(x => x == RecordingShortcutButton);

        }

        /// <summary>
        /// Besides being saved, a change is broadcast on the UI thread so listeners can react
        /// without polling the store.
        /// </summary>
        public bool ValidateCredentialsController
        {
            get { return Settings.Default.ValidateCredentialsController; }
            set
            {
                Settings.Default.ValidateCredentialsController = value;
                Settings.Default.Save();
                EventAggregator.PublishOnUIThreadAsync(new ValidateCredentialsControllerUpdatedEvent());
            }
        }

        /// <summary>
        /// This property and the plain ones below write straight to the store and save on each set;
        /// none of them raises a change notification itself.
        /// </summary>
        public bool ShowNotifications
        {
            get { return Settings.Default.ShowNotifications; }
            set
            {
                Settings.Default.ShowNotifications = value;
                Settings.Default.Save();
            }
        }

        public int SeamlessOverlap
        {
            get { return Settings.Default.SeamlessOverlap; }
            set
            {
                Settings.Default.SeamlessOverlap = value;
                Settings.Default.Save();
            }
        }

        public int JumpBackSeconds
        {
            get { return Settings.Default.JumpBackSeconds; }
            set
            {
                Settings.Default.JumpBackSeconds = value;
                Settings.Default.Save();
            }
        }

        public int DefaultThresholdLimit
        {
            get { return Settings.Default.DefaultThresholdLimit; }
            set
            {
                Settings.Default.DefaultThresholdLimit = value;
                Settings.Default.Save();
            }
        }

        public int SOAPTimeoutInSeconds
        {
            get { return Settings.Default.SOAPTimeoutInSeconds; }
            set
            {
                Settings.Default.SOAPTimeoutInSeconds = value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Stored as an integer; RecordingSpeedModeSelected writes the chosen option's IntValue
        /// here.
        /// </summary>
        public int ShowRecordingSpeedMode
        {
            get { return Settings.Default.ShowRecordingSpeedMode; }
            set
            {
                Settings.Default.ShowRecordingSpeedMode = value;
                Settings.Default.Save();
            }
        }

        public bool PreserveAvidClipRelation
        {
            get { return Settings.Default.PreserveAvidClipRelation; }
            set
            {
                Settings.Default.PreserveAvidClipRelation = value;
                Settings.Default.Save();
            }
        }

        public string AMARelinkTargetFormat
        {
            get { return Settings.Default.AMARelinkTargetFormat; }
            set
            {
                Settings.Default.AMARelinkTargetFormat = value;
                Settings.Default.Save();
            }
        }

        public string RecordingShortcutButton
        {
            get { return Settings.Default.RecordingShortcutButton; }
            set
            {
                Settings.Default.RecordingShortcutButton = value;
                Settings.Default.Save();
            }
        }

        public bool UseTimecodeAsChunkingStopCriteria
        {
            get { return Settings.Default.UseTimecodeAsChunkingStopCriteria; }
            set
            {
                Settings.Default.UseTimecodeAsChunkingStopCriteria = value;
                Settings.Default.Save();
            }
        }

        public bool PeriodicProfileValidation
        {
            get { return Settings.Default.PeriodicProfileValidation; }
            set
            {
                Settings.Default.PeriodicProfileValidation = value;
                Settings.Default.Save();
            }
        }

        public bool ShowTooltips
        {
            get { return Settings.Default.ShowTooltips; }
            set
            {
                Settings.Default.ShowTooltips = value;
                Settings.Default.Save();
                // Applies the new choice to all tooltips at once through the tooltip manager.
                UpdateTooltipsVisibility();
            }
        }

        public bool AllowTierAudioMapping
        {
            get { return Settings.Default.AllowTierAudioMapping; }
            set
            {
                Settings.Default.AllowTierAudioMapping = value;
                Settings.Default.Save();
                // Published so other views can react to the new audio mapping choice.
                EventAggregator.PublishOnUIThreadAsync(new SettingsChangedEvent());
            }
        }
        /// <summary>
        /// Does nothing while an export is running. Otherwise it disables the button, which also
        /// changes its label, and shows the wait cursor until the completion handler clears it.
        /// </summary>
        public void ExportLogs()
        {
            if (_exportLogsBackgroundWorker.IsBusy)
                return;

            CanExportLogs = false;
            
            Mouse.OverrideCursor = Cursors.Wait;
            _exportLogsBackgroundWorker.RunWorkerAsync();
        }

        public void ClearAllSettings()
        {
            // The busy check comes first, so no prompt appears while a clear is running; only a
            // Yes answer proceeds, and both No and Cancel return.
            if (_clearAllSettingsBackgroundWorker.IsBusy || !PromptClearAllSettings())
                return;

            CanClearAllSettings = false;           

            Mouse.OverrideCursor = Cursors.Wait;
            _clearAllSettingsBackgroundWorker.RunWorkerAsync();
        }

        public BindableCollection<ShowRecordingSpeedModeComboboxSelection> RecordingSpeedModeCollection { get; }

        public ShowRecordingSpeedModeComboboxSelection RecordingSpeedModeSelected
        {
            get { return _recordingSpeedModeSelected; }
            set
            {
                // Saves only when the selection actually changes; the new item's IntValue becomes
                // the stored mode.
                if (Equals(value, _recordingSpeedModeSelected))

                    return;
                _recordingSpeedModeSelected = value;
                NotifyOfPropertyChange(() => RecordingSpeedModeSelected);
                ShowRecordingSpeedMode = RecordingSpeedModeSelected.IntValue;

            }
        }

        public BindableCollection<string> AMARelinkTargetFormatCollection { get; }

        public string AMARelinkTargetFormatSelected
        {
            get { return _amaRelinkTargetFormatSelected; }
            set
            {
                if (Equals(value, _amaRelinkTargetFormatSelected))
                    return;

                _amaRelinkTargetFormatSelected = value;
                // Writes through to the stored setting, which saves immediately.
                AMARelinkTargetFormat = _amaRelinkTargetFormatSelected;
                NotifyOfPropertyChange(() => AMARelinkTargetFormatSelected);
            }
        }

        public BindableCollection<string> RecordingShortcutButtonCollection { get; }

        public string RecordingShortcutButtonSelected
        {
            get { return _recordingShortcutButtonSelected; }
            set
            {
                if (Equals(value, _recordingShortcutButtonSelected))
                    return;

                _recordingShortcutButtonSelected = value;
                // Writes through to the stored setting, which saves immediately.
                RecordingShortcutButton = _recordingShortcutButtonSelected;
                NotifyOfPropertyChange(() => RecordingShortcutButtonSelected);
            }
        }

        public string Name
        {
            get { return Resources.GeneralSettings_Name; }
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes. DoWork catches its own exceptions and
        /// stores them in Result, so failures usually arrive through Result rather than Error; on
        /// success Result holds the backup file path, which the message shows before the restart.
        /// </summary>
        private void OnClearAllSettingsRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            Mouse.OverrideCursor = null;
            CanExportLogs = true;

            // A string Result gives null from the as cast, so only an exception object in either
            // place counts as an error.
            var error = runWorkerCompletedEventArgs.Error ?? runWorkerCompletedEventArgs.Result as Exception;
            if (error != null)
            {
                MessageBox.ShowError("Error while deleting all settings: " + error.Message);
            }
            else
            {
              
                MessageBox.ShowOk(
                    "All Settings were deleted!\n\nBackup settings file was created at " + runWorkerCompletedEventArgs.Result +
                    " \n\nClose this prompt to restart mRes Controller.",
                    MessageBoxImage.Asterisk);
                AppBootstrapper.RestartApplication();
            }
        }

        /// <summary>
        /// The backup is written before the database is deleted, so the returned path holds the
        /// data as it was before deletion. If deletion reports failure, Result is replaced by an
        /// exception and the general settings reset is skipped.
        /// </summary>
        private void OnClearAllSettingsDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            try
            {
                doWorkEventArgs.Result = ExportSettingsTomResControllerAppData();

                if (!ResetAllSettings())
                {
                    doWorkEventArgs.Result = new InvalidOperationException();
                    return;   
                }
                DatabaseMigrations<ContextManager>.ResetGeneralSettings();
            }
            catch (Exception ex)
            {
                doWorkEventArgs.Result = ex;
            }
        }

        private void OnExportLogsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Mouse.OverrideCursor = null;
            CanExportLogs = true;

            // DoWork here catches nothing, so an exception from the backup or from the script
            // arrives in e.Error.
            if (e.Error != null)
            {
                MessageBox.ShowError("Error while exporting logs: " + e.Error.Message);
                return;
            }

            // Only an OK answer opens Explorer on the newest Desktop file.
            if (MessageBox.ShowOk("Logs successfully exported to Desktop!\n\nClick 'Ok' to view zip file", MessageBoxImage.Asterisk)
                == MessageBoxResult.OK)
            {
                OpenZipFileInExplorer();
            }
        }

        /// <summary>
        /// Writes a settings backup first, then runs the extraction script and blocks the worker
        /// thread until the script exits.
        /// </summary>
        private void OnExportLogsDoWork(object sender, DoWorkEventArgs e)
        {
            ExportSettingsTomResControllerAppData();
            RunExtractControllerLogsBat();
        }

        private void UpdateTooltipsVisibility()
        {
            if (ShowTooltips)
                TooltipManagerSingleton.Instance.ShowTooltips();
            else
                TooltipManagerSingleton.Instance.HideTooltips();
        }

        private bool ResetAllSettings()
        {
            var success = ImportExportDatabaseManager.DeleteDatabase();

            return success;
        }

        private bool PromptClearAllSettings()
        {
            var message = "Warning: All Settings will be deleted!\nA backup settings file will be exported.\n\n" +
                          "Do you want to delete all Settings?";

            var messageBoxResult = MessageBox.ShowYesNoCancel(message, MessageBoxImage.Exclamation, "Yes", "No", "Cancel");

            return messageBoxResult == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Serializes an export copy of the database to a file named after this host inside a new
        /// timestamped folder, and returns the full path of that file.
        /// </summary>
        private string ExportSettingsTomResControllerAppData()
        {
            var exportSettingsFilePath = GetExportSettingsFilePath();
           DatabaseSerializer.SerializeDatabaseTo(exportSettingsFilePath, ImportExportDatabaseManager.CreateExportDatabase());

            return exportSettingsFilePath;
        }

        /// <summary>
        /// Example: host name WS01 gives Settings_WS01.mcsf. The folder path ends with a backslash,
        /// so plain concatenation forms the full path.
        /// </summary>
        private static string GetExportSettingsFilePath()
        {
            var folder = GetAppDataSettingsFolder();
            var fileName = $"Settings_{Dns.GetHostName()}.mcsf";

            return folder + fileName;
        }

        /// <summary>
        /// Builds one folder per call, named yyyyMMdd_HHmmss from local time, so two calls in the
        /// same second share a folder. Creation is skipped if the folder already exists.
        /// </summary>
        private static string GetAppDataSettingsFolder()
        {
            var basePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                "\\Lormeza\\mResController\\Settings\\";
            var folderTimestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");

            basePath += folderTimestamp + "\\";

            if (!Directory.Exists(basePath))
                Directory.CreateDirectory(basePath);

            return basePath;
        }

        /// <summary>
        /// Runs the batch file in the application's extract_logs folder through cmd /c with no
        /// window, uses that folder as the working directory, and waits for the script to finish.
        /// </summary>
        private void RunExtractControllerLogsBat()
        {
            var extractLogsFolder = AppDomain.CurrentDomain.BaseDirectory + "extract_logs\\";
            var extractLogsBatScript = extractLogsFolder + "extract_controller_logs.bat";

            var psi = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = "/c \"" + extractLogsBatScript + "\"",
                WorkingDirectory = extractLogsFolder,
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                UseShellExecute = false,
                Verb = "runas"
            };

            var proc = Process.Start(psi);
            proc.WaitForExit();
        }

        /// <summary>
        /// Opens Explorer with the newest file on the Desktop selected, which the success message
        /// presents as the exported zip.
        /// </summary>
        private void OpenZipFileInExplorer()
        {
            var desktopFolderDirectoryInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            var explorerArgument =
                $"/e, /select, \"{GetLatestModifiedFilename(desktopFolderDirectoryInfo)}\"";
            var psi = new ProcessStartInfo("explorer.exe", explorerArgument);
            Process.Start(psi);
        }

        /// <summary>
        /// Orders the directory's files by last write time, newest first; First throws if the
        /// directory has no files.
        /// </summary>
        private static string GetLatestModifiedFilename(DirectoryInfo extractLogsFolderDirectoryInfo)
        {
            return extractLogsFolderDirectoryInfo.GetFiles().OrderByDescending(f => f.LastWriteTime).First().FullName;
        }
    }
}
