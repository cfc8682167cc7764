/*
 * Backs the final export page: a BackgroundWorker writes the notes selected on the previous page
 * into a PDF at the configured path. Progress and outcome are reported through
 * ExportStatusMessage, ExportStatusIcon, IsExporting and FileWasExported. ExportToPdf sets the
 * busy state and starts the worker, and OnExportToPdfDoWork builds the document on a worker
 * thread, fetching each selected note from the repository. OnExportToPdfBackgroundWorkerComplete
 * then shows either the error or the success message and clears IsExporting. The status is reset
 * whenever the view is attached, and OpenPdf opens the exported file on request.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using mResUILibrary.Helpers;
using mResUILibrary.Media;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;

namespace ElreRia.ViewModels.PersonalNotes
{
    public class ThirdExportToPdfPersonalNotesViewModel : Screen, IThirdExportToPdfPersonalNotesViewModel
    {
        private readonly IExportPersonalNotesConfiguration _exportPersonalNotesConfiguration;
        /// <summary>
        /// A single worker per view model, so only one export runs at a time; ExportToPdf checks
        /// IsBusy for this reason.
        /// </summary>
        private readonly BackgroundWorker _exportToPdfBackgroundWorker;
        private readonly IPersonalNoteRepository _personalNoteRepository;
        private BitmapSource _exportStatusIcon;
        private string _exportStatusMessage;
        private bool _fileWasExported;
        private bool _isExporting;

        public bool FileWasExported
        {
            get { return _fileWasExported; }
            set
            {
                if (value == _fileWasExported)
                    return;

                _fileWasExported = value;
                NotifyOfPropertyChange(() => FileWasExported);
            }
        }

        public ThirdExportToPdfPersonalNotesViewModel(IExportPersonalNotesConfiguration exportPersonalNotesConfiguration,
                                                      IPersonalNoteRepository personalNoteRepository)
        {
            _exportPersonalNotesConfiguration = exportPersonalNotesConfiguration;
            _personalNoteRepository = personalNoteRepository;

            // Handlers are attached once here. BackgroundWorker raises RunWorkerCompleted through
            // the synchronization context captured when the worker starts, which lets the
            // completion handler set bound properties.
            _exportToPdfBackgroundWorker = new BackgroundWorker();
            _exportToPdfBackgroundWorker.DoWork += OnExportToPdfDoWork;
            _exportToPdfBackgroundWorker.RunWorkerCompleted += OnExportToPdfBackgroundWorkerComplete;
        }

        public BitmapSource ExportStatusIcon
        {
            get { return _exportStatusIcon; }
            set
            {
                if (Equals(value, _exportStatusIcon)) return;

                _exportStatusIcon = value;
                NotifyOfPropertyChange(() => ExportStatusIcon);
            }
        }

        public string ExportStatusMessage
        {
            get { return _exportStatusMessage; }
            private set
            {
                if (value == _exportStatusMessage) return;
                _exportStatusMessage = value;

                NotifyOfPropertyChange(() => ExportStatusMessage);
            }
        }

        public void ExportToPdf()
        {
            // A second request while the worker runs is ignored; RunWorkerAsync would throw
            // InvalidOperationException on a busy worker.
            if (_exportToPdfBackgroundWorker.IsBusy) return;

            FileWasExported = false;
            // IsExporting is raised as PropertyChanged, which the wizard uses to turn Back off
            // until the export ends.
            IsExporting = true;

            ExportStatusMessage = "Exporting Personal Notes to PDF...";
            ExportStatusIcon = null;
            
            _exportToPdfBackgroundWorker.RunWorkerAsync();
        }

        private void OnExportToPdfBackgroundWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in OnExportToPdfDoWork arrives here as e.Error; FileWasExported
            // then stays false, as ExportToPdf left it.
            if (e.Error != null)
            {
                ExportStatusMessage = "Error while exporting to PDF: " + e.Error.Message;
                ExportStatusIcon = new BitmapImage(new Uri(ImagesPath.WarningIcon, UriKind.Relative));
            }
            else
            {
                // The success message shows only the file name, not the full path.
                ExportStatusMessage = string.Format("File {0} exported with success!",
                    Path.GetFileName(_exportPersonalNotesConfiguration.ExportFileFullPath));
                ExportStatusIcon = new BitmapImage(new Uri(ImagesPath.ValidIcon, UriKind.Relative));

                FileWasExported = true;
            }

            // Cleared on both outcomes, so Back becomes available again in either case.
            IsExporting = false;
        }

        private void OnExportToPdfDoWork(object sender, DoWorkEventArgs e)
        {
            // A new PdfCreator is made for each run, so nothing carries over between exports.
            var pdfCreator = new PdfCreator("mRes Controller - Personal Notes", "Personal Notes", "Lormeza");
            AddPersonalNotesToPdf(pdfCreator);
            // Any exception here, from adding notes or from saving, is caught by BackgroundWorker
            // and delivered as e.Error to the completion handler.
            pdfCreator.SaveToPdf(_exportPersonalNotesConfiguration.ExportFileFullPath);
        }

        public void OpenPdf()
        {
            try
            {
                // Failures are logged and shown in a message box instead of being thrown to the
                // caller.
                Process.Start(_exportPersonalNotesConfiguration.ExportFileFullPath);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while opening PDF file: " + ex.Message);
                MessageBoxHelper.ShowError("Error while opening PDF file: " + ex.Message);
            }
        }

        public bool IsExporting
        {
            get { return _isExporting; }
            set
            {
                if (value == _isExporting) return;

                _isExporting = value;
                NotifyOfPropertyChange(() => IsExporting);
            }
        }

        /// <summary>
        /// Each time the view is attached, the last export's message, icon and flags are cleared,
        /// so a revisited page starts blank.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            ResetExportStatus();
        }

        /// <summary>
        /// This property never raises change notification, and UpdateIsValid does nothing. This is
        /// the last page, so Next is off by index whatever IsValid holds.
        /// </summary>
        public bool IsValid { get; set; }

        public void UpdateIsValid()
        {
        }


        private void ResetExportStatus()
        {
            FileWasExported = false;
            IsExporting = false;
            ExportStatusMessage = string.Empty;
            ExportStatusIcon = null;
        }

        private void AddPersonalNotesToPdf(PdfCreator pdfCreator)
        {
            // Where is lazy, so IsSelected is read as the loop runs on the worker thread, at
            // export time.
            var personalNotesToExport = _exportPersonalNotesConfiguration.ExportPersonalNoteCollection.Where(x => x.IsSelected);

            foreach (var exportPersonalNote in personalNotesToExport)
            {
                // Each note is re-read from the repository by Id, so the PDF gets the stored note
                // rather than the list entry, which holds only the Id and title.
                PersonalNote personalNote = _personalNoteRepository.GetPersonalNote(exportPersonalNote.PersonalNoteId);
                pdfCreator.AddPersonalNote(personalNote);
            }
        }
    }
}
