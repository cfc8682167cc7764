/*
 * Runs the final import step. After a Yes/No/Cancel confirmation, it deserializes the chosen file
 * on a BackgroundWorker, applies the result through IImportExportDatabaseManager when the worker
 * completes, and then counts down to an application restart. Control passes from ImportSettings to
 * the DoWork handler, which fills ImportedDatabase. It then goes to the completion handler, which
 * consumes ImportedDatabase, and finally to the restart timer. ImportStatusMessage,
 * ImportStatusIcon, IsImporting and IsRestarting report each stage to the view. A failure in
 * reading or applying shows the exception message with a warning icon and leaves import available
 * for another try.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using mResUILibrary.Helpers;
using mResUILibrary.Media;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using System;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Properties;

namespace ElreRia.ViewModels.ImportSettings
{
    public class ThirdImportSettingsViewModel : Screen, IThirdImportSettingsViewModel
    {
        /// <summary>
        /// Created once in the constructor; its IsBusy flag prevents overlapping imports.
        /// </summary>
        private readonly BackgroundWorker _deserializeImportFileBackgroundWorker;
        private BitmapSource _importStatusIcon;
        private string _importStatusMessage;
        private bool _isImporting;
        private bool _isRestarting;
        private bool _isValid;
        /// <summary>
        /// Created only after a successful import, and it ticks on the UI dispatcher.
        /// </summary>
        private DispatcherTimer _restartTimer;
        private bool _canImportSettings = true;
        /// <summary>
        /// Seconds left before the restart; it starts at 5 and appears in the success message.
        /// </summary>
        private int _restartCountdownSeconds = 5;


        public IImportSettingsConfiguration ImportSettingsConfiguration { get; private set; }
        public IImportExportDatabaseManager ImportExportDatabaseManager { get; private set; }

        public int RestartCountdownSeconds
        {
            get { return _restartCountdownSeconds; }
            set
            {
                if (value == _restartCountdownSeconds)
                    return;

                _restartCountdownSeconds = value;

                NotifyOfPropertyChange(()=> RestartCountdownSeconds);
            }
        }

        /// <summary>
        /// Caliburn.Micro guard for ImportSettings; it is turned off after success so the import
        /// cannot be started again during the countdown.
        /// </summary>
        public bool CanImportSettings
        {
            get { return _canImportSettings; }
            set
            {
                if (value == _canImportSettings)
                    return;

                _canImportSettings = value;
                NotifyOfPropertyChange(() => CanImportSettings);
            }
        }

        public ThirdImportSettingsViewModel(IImportSettingsConfiguration importSettingsConfiguration, IImportExportDatabaseManager importExportDatabaseManager)
        {
            ImportSettingsConfiguration = importSettingsConfiguration;
            ImportExportDatabaseManager = importExportDatabaseManager;

            // DoWork runs on a thread-pool thread. RunWorkerCompleted is raised on the UI thread's
            // synchronization context captured by RunWorkerAsync, so the completion handler can
            // update bound properties.
            _deserializeImportFileBackgroundWorker = new BackgroundWorker();
            _deserializeImportFileBackgroundWorker.DoWork += OnDeserializeImportFileDoWork;
            _deserializeImportFileBackgroundWorker.RunWorkerCompleted += OnDeserializeBackgroundWorkerComplete;
            // Before any import, the step shows the restart warning with a warning icon.
            ImportStatusMessage = Resources.ImportRestartWarning;
            ImportStatusIcon = new BitmapImage(new Uri(ImagesPath.WarningIcon, UriKind.Relative));
        }

        public bool DeleteOldSettings
        {
            get { return ImportSettingsConfiguration.DeleteOldSettings; }
            set
            {
                if (value == ImportSettingsConfiguration.DeleteOldSettings)
                    return;

                ImportSettingsConfiguration.DeleteOldSettings = value;

                NotifyOfPropertyChange(() => DeleteOldSettings);
            }
        }

        public BitmapSource ImportStatusIcon
        {
            get { return _importStatusIcon; }
            set
            {
                if (Equals(value, _importStatusIcon))
                    return;

                _importStatusIcon = value;

                NotifyOfPropertyChange(() => ImportStatusIcon);
            }
        }

        public string ImportStatusMessage
        {
            get { return _importStatusMessage; }
            private set
            {
                if (value == _importStatusMessage)
                    return;

                _importStatusMessage = value;
                NotifyOfPropertyChange(() => ImportStatusMessage);
            }
        }

        public void ImportSettings()
        {
            // RunWorkerAsync throws while the worker is still running, so a busy worker, or any
            // answer other than Yes, ends the call with nothing changed.
            if (_deserializeImportFileBackgroundWorker.IsBusy ||
                !PromptImportSettings())
            {
                return;
            }

            IsImporting = true;
            ImportStatusMessage = "Importing Settings...";
            // Clearing the icon leaves only the progress text on screen while the file is read.
            ImportStatusIcon = null;

            _deserializeImportFileBackgroundWorker.RunWorkerAsync();
        }

        public bool IsImporting
        {
            get { return _isImporting; }
            set
            {
                if (value == _isImporting)
                    return;

                _isImporting = value;
                NotifyOfPropertyChange(() => IsImporting);
            }
        }

        public bool IsRestarting
        {
            get { return _isRestarting; }
            private set
            {
                if (value == _isRestarting)
                    return;

                _isRestarting = value;
                NotifyOfPropertyChange(() => IsRestarting);
            }
        }

        public IDatabaseDto ImportedDatabase { get; set; }

        public bool IsValid
        {
            get { return _isValid; }
            private set
            {
                if (value.Equals(_isValid))
                    return;

                _isValid = value;
                NotifyOfPropertyChange(() => IsValid);
            }
        }

        public void UpdateIsValid()
        {
           
        }

        private void OnDeserializeBackgroundWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown during deserialization arrives here as e.Error. Nothing is
            // applied, and IsImporting is cleared so the user can retry.
            if (e.Error != null)
            {
                ImportStatusMessage = "Error while importing file: " + e.Error.Message;
                ImportStatusIcon = new BitmapImage(new Uri(ImagesPath.WarningIcon, UriKind.Relative));
                IsImporting = false;
                return;
            }

            try
            {
                // Applies the file's content together with the user's category choices. A throw
                // here is caught below and reported the same way as a read error.
                ImportExportDatabaseManager.ImportDatabase(ImportedDatabase, ImportSettingsConfiguration);

                IsImporting = false;
                ImportStatusMessage = GetImportedSuccessfullyStatusMessage();
                ImportStatusIcon = new BitmapImage(new Uri(ImagesPath.ValidIcon, UriKind.Relative));

                CanImportSettings = false;
                // Turning off CanImportSettings before the countdown starts blocks a second
                // import.
                CreateRestartApplicationTimer();
            }
            catch (Exception ex)
            {
                ImportStatusMessage = "Error while importing file: " + ex.Message;
                ImportStatusIcon = new BitmapImage(new Uri(ImagesPath.WarningIcon, UriKind.Relative));
                IsImporting = false;
            }
        }

        private void OnRestartTimerTick(object sender, EventArgs e)
        {
            // Trace from 5: ticks one to four show 4, 3, 2 and 1 in the message. The fifth tick
            // reaches 0, stops the timer and restarts, about five seconds after success.
            RestartCountdownSeconds--;

            if (RestartCountdownSeconds == 0)
            {
                // Stopping the timer first ensures no further tick fires.
                _restartTimer.Stop();
                AppBootstrapper.RestartApplication();
            }
            else
            {
                ImportStatusMessage = GetImportedSuccessfullyStatusMessage();
            }
        }

        private void OnDeserializeImportFileDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and only stores the result; the completion handler reads
            // ImportedDatabase.
            ImportedDatabase = DatabaseSerializer.DeserializeDatabaseFrom(ImportSettingsConfiguration.ImportFileFullPath);
        }

        private bool PromptImportSettings()
        {
            string message = "Warning: Selected Settings will replace currently configured Settings.";
            message += "\n\nDo you want to import selected Settings?";

            var result = MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Exclamation, "Yes", "No", "Cancel");

            // Only Yes proceeds; No and Cancel both abort.
            return result == MessageBoxResult.Yes;
        }

        private string GetImportedSuccessfullyStatusMessage()
        {
            // Reads the current countdown, so each tick rebuilds the message with the remaining
            // seconds.
            return "Settings were imported successfully. mRes Controller will now restart in " +  RestartCountdownSeconds + " seconds";
        }

        private void CreateRestartApplicationTimer()
        {
            IsRestarting = true;

            _restartTimer = new DispatcherTimer();
            _restartTimer.Tick += OnRestartTimerTick;
            // One-second interval, so each tick subtracts one second from RestartCountdownSeconds.
            _restartTimer.Interval = new TimeSpan(0, 0, 1);
            _restartTimer.Start();
        }
    }
}
