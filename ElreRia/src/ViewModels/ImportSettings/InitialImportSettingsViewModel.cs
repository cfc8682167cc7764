/*
 * Backs the first page of the settings-import flow: it keeps the chosen import file path on the
 * shared import configuration, lets the user pick that file through an open-file dialog, and
 * reports whether the path is valid. Setting ImportSettingsFileFullPath, from binding or from
 * BrowseImportSettingsFile, writes the configuration, raises change notification and re-runs
 * UpdateIsValid. UpdateIsValid drives IsValid, and when IsValid turns true the status message is
 * set.
 */
using System;
using System.Windows.Forms;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using DialogResult = System.Windows.Forms.DialogResult;
using Screen = Caliburn.Micro.Screen;

namespace ElreRia.ViewModels.ImportSettings
{
    public class InitialImportSettingsViewModel : Screen, IInitialImportSettingsViewModel
    {
        private bool _isValid;
        private string _statusMessage;

        /// <summary>
        /// The path property reads and writes through this configuration and keeps no field of its
        /// own, so other holders of the same configuration see the chosen file.
        /// </summary>
        public IImportSettingsConfiguration ImportSettingsConfiguration { get; private set; }
        
        public InitialImportSettingsViewModel(IImportSettingsConfiguration importSettingsConfiguration)
        {
            ImportSettingsConfiguration = importSettingsConfiguration;
        }

        public bool IsValid
        {
            get { return _isValid; }
            // Notifies only on a real change. Only the false-to-true change sets the status
            // prompt; turning invalid leaves whatever message was shown before.
            private set
            {
                if (value == _isValid)
                    return;

                _isValid = value;
                NotifyOfPropertyChange(() => IsValid);
                
                if(IsValid)
                {
                    StatusMessage = "Click Next to continue";           
                }
            }
        }

        public void UpdateIsValid()
        {
            // Validity is whatever PathHelper.IsFileFullPathValid reports for the current path;
            // the path setter calls this after every change.
            IsValid = PathHelper.IsFileFullPathValid(ImportSettingsFileFullPath);
        }

        public string ImportSettingsFileFullPath
        {
            get { return ImportSettingsConfiguration.ImportFileFullPath; }
            set
            {
                // Skips the write, the notification and the re-validation when the new path equals
                // the stored one.
                if (value == ImportSettingsConfiguration.ImportFileFullPath) return;

                ImportSettingsConfiguration.ImportFileFullPath = value;

                NotifyOfPropertyChange(() => ImportSettingsFileFullPath);
                UpdateIsValid();
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            private set
            {
                if (value == _statusMessage) return;
                _statusMessage = value;

                NotifyOfPropertyChange(() => StatusMessage);
            }
        }

        public void BrowseImportSettingsFile()
        {
            string fileName;
            string directory;

            // With no path yet, the dialog opens on the desktop with an empty file name; otherwise
            // it is prefilled from the current path's name and folder.
            if (string.IsNullOrEmpty(ImportSettingsFileFullPath))
            {
                fileName = string.Empty;
                directory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
            else
            {
                fileName = PathHelper.GetFilenameWithoutExtensionFromPath(ImportSettingsFileFullPath);
                directory = PathHelper.GetDirectoryFromPath(ImportSettingsFileFullPath);
            }

            var openFileDialog = new OpenFileDialog
            {
                Title = Properties.Resources.BrowseImportSettings_Title,
                Multiselect = false,
                CheckFileExists = true,
                SupportMultiDottedExtensions = false,
                FileName = fileName,
                Filter = Properties.Resources.ImportExportSettings_FilterFile,
                InitialDirectory = directory
            };

            DialogResult result = openFileDialog.ShowDialog();

            // Any other result, such as Cancel, leaves the path and validity untouched.
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                ImportSettingsFileFullPath = openFileDialog.FileName;
            }
        }
    }
}
