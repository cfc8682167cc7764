/*
 * Backs the first page of the personal-notes export wizard: it picks the target PDF path through a
 * save-file dialog, stores it on the export configuration, and reports whether the path is valid.
 * Changing PdfFileFullPath writes the configuration, notifies, and calls UpdateIsValid. IsValid
 * changes are raised as PropertyChanged, which the wizard conductor watches to enable Next.
 */
using System;
using System.Windows.Forms;
using Caliburn.Micro;
using mResUILibrary.Helpers;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using DialogResult = System.Windows.Forms.DialogResult;
using Screen = Caliburn.Micro.Screen;

namespace ElreRia.ViewModels.PersonalNotes
{
    public class InitialExportToPdfPersonalNotesViewModel : Screen, IInitialExportToPdfPersonalNotesViewModel
    {
        /// <summary>
        /// The path lives only on this configuration, so PdfFileFullPath has no backing field of
        /// its own.
        /// </summary>
        private readonly IExportPersonalNotesConfiguration _exportPersonalNotesConfiguration;
        private bool _isValid;
        private string _statusMessage;


        public InitialExportToPdfPersonalNotesViewModel(IExportPersonalNotesConfiguration exportPersonalNotesConfiguration)
        {
            _exportPersonalNotesConfiguration = exportPersonalNotesConfiguration;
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
        
        public void BrowsePdfFile()
        {
            string fileName;
            string directory;

            // With no path yet, the dialog suggests a fixed default file name on the desktop;
            // otherwise it is prefilled from the current path's name and folder.
            if (string.IsNullOrEmpty(PdfFileFullPath))
            {
                fileName = "mResController_PersonalNotes";
                directory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
            else
            {
                fileName = PathHelper.GetFilenameWithoutExtensionFromPath(PdfFileFullPath);
                directory = PathHelper.GetDirectoryFromPath(PdfFileFullPath);
            }

            // CheckFileExists is off because a save target usually does not exist yet;
            // OverwritePrompt asks before an existing file is chosen for replacement.
            var saveFileDialog = new SaveFileDialog
            {
                Title = Properties.Resources.BrowseExportSettings_Title,
                CheckFileExists = false,
                OverwritePrompt = true,
                FileName = fileName,
                Filter = Properties.Resources.ExportToPdf_FilterFile,
                SupportMultiDottedExtensions = false,
                InitialDirectory = directory
            };

            DialogResult result = saveFileDialog.ShowDialog();

            // Cancel or any other result leaves the path and validity unchanged.
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                PdfFileFullPath = saveFileDialog.FileName;
            }
        }

        public string PdfFileFullPath
        {
            get { return _exportPersonalNotesConfiguration.ExportFileFullPath; }
            set
            {
                // Skips the write, the notification and the re-validation when the path is
                // unchanged.
                if (value == _exportPersonalNotesConfiguration.ExportFileFullPath) return;

                _exportPersonalNotesConfiguration.ExportFileFullPath = value;

                NotifyOfPropertyChange(() => PdfFileFullPath);
                UpdateIsValid();
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            // Only becoming valid sets the status prompt; turning invalid keeps the previous
            // message.
            private set
            {
                if (value == _isValid)
                    return;

                _isValid = value;
                NotifyOfPropertyChange(() => IsValid);
                
                if (IsValid)
                {
                    StatusMessage = "Click Next to continue";           
                }
            }
        }

        public void UpdateIsValid()
        {
            // Validity is just PathHelper.IsFileFullPathValid applied to the current path.
            IsValid = PathHelper.IsFileFullPathValid(PdfFileFullPath);
        }
    }
}
