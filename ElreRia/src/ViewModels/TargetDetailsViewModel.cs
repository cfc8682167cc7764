/*
 * Shows a target's files and copies them to a folder the user picks. The constructor builds the
 * displayed list: an entry of type "pattern" is replaced by the oldest and newest matching files
 * on disk, with a filler entry between them. If that lookup fails, the pattern entry is shown as
 * it is. Export runs through a single BackgroundWorker. ExportWrapperFiles checks
 * CanExportWrapperFiles, asks for a folder, sets IsExportingWrapperFiles and starts the worker.
 * The worker copies every file in TargetDetails.FileDetailsCollection, not the displayed list,
 * feeds ExportingPercentageDone as it goes, and clears the flag when it finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Microsoft.WindowsAPICodePack.Dialogs;
using mResUILibrary.Helpers;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Utils;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;
using Window = System.Windows.Window;

namespace ElreRia.ViewModels
{
    public class TargetDetailsViewModel : Screen
    {
        /// <summary>
        /// Created once in the constructor and reused for every export. Its IsBusy feeds
        /// CanExportWrapperFiles, so a second export cannot start while one is running.
        /// </summary>
        private BackgroundWorker _copyFilesBackgroundWorker;
        private int _exportingPercentageDone;
        private bool _isExportingWrapperFiles;

        public TargetDetailsViewModel(ITargetDetails targetDetails)
        {
            TargetDetails = targetDetails;
            FileDetailsCollection = new BindableCollection<IFileDetails>();
            foreach (IFileDetails fileDetails in TargetDetails.FileDetailsCollection)
            {
                if (fileDetails.FileType == "pattern")
                {
                    // Any exception during expansion, including a pattern that matches no file,
                    // makes this false, and the raw pattern entry is listed instead.
                    var added = AddFilesFromPattern(fileDetails);
                    if (!added)
                    {
                        FileDetailsCollection.Add(fileDetails);
                    }
                }
                else
                {
                    FileDetailsCollection.Add(fileDetails);
                }
            }
            // Must run before anything reads CanExportWrapperFiles, because that property reads
            // the worker's IsBusy.
            CreateCopyFilesBackgroundWorker();
        }

        public string ExportButtonText
        {
            get { return GetExportButtonText(); }
        }

        public ITargetDetails TargetDetails { get; private set; }

        public string TargetKind
        {
            get { return string.Format("Wrapper: {0} ({1})", TargetDetails.Id, TargetDetails.FriendlyKind.ToLower()); }
        }

        public BindableCollection<IFileDetails> FileDetailsCollection { get; set; }

        public bool TargetHasFinished
        {
            get { return TargetDetails.State == "finished"; }
        }

        public bool TargetHasErrors
        {
            get { return TargetDetails.State == "failed"; }
        }

        public bool CanExportWrapperFiles
        {
            get
            {
                // Counts the target's own file list, so a target with files can still be exported
                // even if its displayed list has changed.
                return (TargetDetails.State == "finished" || TargetDetails.State == "failed") && !_copyFilesBackgroundWorker.IsBusy &&
                       TargetDetails.FileDetailsCollection.Count > 0;
            }
        }

        public bool IsExportingWrapperFiles
        {
            get { return _isExportingWrapperFiles; }
            set
            {
                if (value == _isExportingWrapperFiles)
                {
                    return;
                }

                _isExportingWrapperFiles = value;
                NotifyOfPropertyChange(() => IsExportingWrapperFiles);
            }
        }

        public int ExportingPercentageDone
        {
            get { return _exportingPercentageDone; }
            set
            {
                if (value == _exportingPercentageDone)
                {
                    return;
                }

                _exportingPercentageDone = value;
                NotifyOfPropertyChange(() => ExportingPercentageDone);
            }
        }

        public void OpenFilePath(IFileDetails fileDetails)
        {
            // Fillers only stand between the first and last file of a pattern (see
            // AddFilesFromPattern) and have no real path.
            if (fileDetails is FillerFileDetails)
            {
                // Do not try to open a filler file!
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            if (!File.Exists(fileDetails.FullPath))
            {
                // File may no longer exist, or Controller may cannot access it in that path!
                Mouse.OverrideCursor = null;
                MessageBoxHelper.ShowError(string.Format(
                    "Cannot open file {0} in Explorer.\n\nFile may no longer exist or Controller cannot reach file path.", fileDetails.FullPath));
                return;
            }

            // explorer's /select switch opens the containing folder with the file highlighted. The
            // quotes keep paths with spaces intact.
            var arguments = string.Format("/e, /select, \"{0}\"", Path.GetFullPath(fileDetails.FullPath));

            var startInfo = new ProcessStartInfo
            {
                FileName = "explorer.exe",
                Arguments = arguments
            };

            Mouse.OverrideCursor = null;
            Process.Start(startInfo);
        }

        public void ExportWrapperFiles()
        {
            if (!CanExportWrapperFiles)
            {
                return;
            }

            var dialog = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                Title = Resources.ExportWrapperFiles_Description,
                Multiselect = false
            };

            using (dialog)
            {
                // The dialog is owned by the window bound to ClipDetailsViewModel if one is open,
                // otherwise by the main window.
                var dialogResult = dialog.ShowDialog(GetClipDetailsWindow());
                if (dialogResult != CommonFileDialogResult.Ok)
                {
                    return;
                }

                // Set only after the user confirms a folder, so cancelling leaves no state
                // changed. OnCopyFilesWorkerCompleted clears it.
                IsExportingWrapperFiles = true;
                StartCopyFilesWorker(dialog.FileName);
            }
        }

        /// <summary>
        /// Runs on a worker thread. The first exception, for example from File.Copy, ends the loop
        /// and reaches OnCopyFilesWorkerCompleted through e.Error. Files copied before it stay in
        /// place. Existing files with the same name are overwritten, including files from different
        /// source folders that share a name.
        /// </summary>
        private void OnCopyFilesDoWork(object sender, DoWorkEventArgs e)
        {
            var exportFolder = (string) e.Argument;

            for (var index = 0; index < TargetDetails.FileDetailsCollection.Count; index++)
            {
                IFileDetails fileDetails = TargetDetails.FileDetailsCollection[index];
                // The cast comes before the division so it is not integer division. Progress is
                // reported before each copy: with 4 entries, index 0 gives 1/4 = 0.25, so 25 is
                // reported, then 50, 75 and 100.
                var percentageDone = (double) (index + 1)/TargetDetails.FileDetailsCollection.Count;
                _copyFilesBackgroundWorker.ReportProgress((int) (percentageDone*100));

                if (fileDetails.FileType == "pattern")
                {
                    CopyFilesFromPattern(fileDetails, exportFolder);
                }
                else
                {
                    var fileName = Path.GetFileName(fileDetails.FullPath);
                    string newFilePath = Path.Combine(exportFolder, fileName);
                    File.Copy(fileDetails.FullPath, newFilePath, true);
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the context that started it, which here is the UI
        /// thread, so the message box and the bound flag are updated there.
        /// </summary>
        private void OnCopyFilesWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.Error("Error while exporting Wrapper files: " + e.Error);
                MessageBoxHelper.ShowError("Error while exporting Wrapper files: " + e.Error.Message);
            }

            IsExportingWrapperFiles = false;
        }

        private void OnCopyFilesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ExportingPercentageDone = e.ProgressPercentage;
        }

        private Window GetClipDetailsWindow()
        {
            foreach (Window windowItem in Application.Current.Windows)
            {
                if (windowItem.DataContext is ClipDetailsViewModel)
                {
                    return windowItem;
                }
            }

            return Application.Current.MainWindow;
        }

        private string GetExportButtonText()
        {
            return "Export files";
        }

        private void CopyFilesFromPattern(IFileDetails fileDetails, string exportFolder)
        {
            // Copies every match, not just the first and last shown in the list. The ordering only
            // changes the copy order.
            IOrderedEnumerable<FileInfo> filesFromPattern = GetFilesFromPatternOrderedByLastWriteTime(fileDetails);

            foreach (FileInfo fileFromPattern in filesFromPattern)
            {
                var fileName = Path.GetFileName(fileFromPattern.FullName);
                string newFilePath = Path.Combine(exportFolder, fileName);
                File.Copy(fileFromPattern.FullName, newFilePath, true);
            }
        }

        private static IOrderedEnumerable<FileInfo> GetFilesFromPatternOrderedByLastWriteTime(IFileDetails fileDetails)
        {
            // Callers only pass pattern entries. A null here would make AddFilesFromPattern's
            // First() throw, and its catch turns that into false.
            if (fileDetails.FileType != "pattern")
            {
                return null;
            }

            var fileName = Path.GetFileName(fileDetails.FullPath);
            string patternFolder;
            if (IsLocalPath(fileDetails.FullPath))
            {
                patternFolder = Path.GetDirectoryName(fileDetails.FullPath);
            }
            else
            {
                // GetDirectoryName doesn't like UNC paths
                var slashIndex = fileDetails.FullPath.LastIndexOf("\\");
                patternFolder = fileDetails.FullPath.Remove(slashIndex);
            }

            // Everything from the last '%' onward is replaced by a wildcard. For example,
            // "rec_%04d.wav" gives "rec_" + "*" + ".wav" = "rec_*.wav". A name without '%' makes
            // Remove(-1) throw.
            var percentageIndex = fileName.LastIndexOf("%");
            var searchPattern = fileName.Remove(percentageIndex);
            searchPattern = searchPattern + "*" + Path.GetExtension(fileName);

            IEnumerable<string> filesFromPattern = Directory.GetFiles(patternFolder, searchPattern, SearchOption.TopDirectoryOnly)
                .Where(x => x != fileDetails.FullPath);
            IEnumerable<FileInfo> filesFromPatternFileInfo = filesFromPattern.Select(x => new FileInfo(x));
            // The query is deferred, so every enumeration rescans the folder. First() and Last()
            // in AddFilesFromPattern scan it twice.
            IOrderedEnumerable<FileInfo> orderedEnumerable = filesFromPatternFileInfo.OrderBy(x => x.LastWriteTime);
            return orderedEnumerable;
        }

        private static bool IsLocalPath(string path)
        {
            try
            {
                // A relative path makes the Uri constructor throw. It is then treated as non-local
                // and split at its last backslash.
                var uri = new Uri(path);
                return !uri.IsUnc;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool AddFilesFromPattern(IFileDetails fileDetails)
        {
            try
            {
                IOrderedEnumerable<FileInfo> filesFromPattern = GetFilesFromPatternOrderedByLastWriteTime(fileDetails);
                // First() throws on an empty result, and the catch below turns that into false.
                FileInfo firstFileOfPattern = filesFromPattern.First();
                FileInfo lastFileOfPattern = filesFromPattern.Last();

                // The kind defaults to "audio" and becomes "ts" for transport streams. A "_v_"
                // anywhere in the path overrides both, so Kind "ts" with "_v_" in the path ends up
                // as "video".
                var fileFriendlyKind = "audio";
                if (fileDetails.Kind == "ts")
                {
                    // Check for transport streams and assume first file is a video file!
                    fileFriendlyKind = fileDetails.Kind;
                }

                if (fileDetails.FullPath.Contains("_v_"))
                {
                    // The ingest pointing to a video file (i.e <name>_v_##.xyz).
                    fileFriendlyKind = "video";
                }

                // Only the first file is checked for duplicates; the filler and last file are
                // always added. With a single matching file, First and Last are the same file, so
                // it is listed on both sides of the filler.
                if (FileDetailsCollection.All(x => x.FullPath != firstFileOfPattern.FullName))
                {
                    FileDetailsCollection.Add(new FileDetails(firstFileOfPattern.FullName, fileDetails.Kind, fileFriendlyKind));
                }

                FileDetailsCollection.Add(new FillerFileDetails());
                FileDetailsCollection.Add(new FileDetails(lastFileOfPattern.FullName, fileDetails.Kind, fileFriendlyKind));

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void StartCopyFilesWorker(string exportFolder)
        {
            // RunWorkerAsync throws if the worker is still busy. ExportWrapperFiles guards against
            // that through CanExportWrapperFiles.
            _copyFilesBackgroundWorker.RunWorkerAsync(exportFolder);
        }

        private void CreateCopyFilesBackgroundWorker()
        {
            _copyFilesBackgroundWorker = new BackgroundWorker();
            _copyFilesBackgroundWorker.DoWork += OnCopyFilesDoWork;
            _copyFilesBackgroundWorker.ProgressChanged += OnCopyFilesProgressChanged;
            _copyFilesBackgroundWorker.RunWorkerCompleted += OnCopyFilesWorkerCompleted;
            // Without this setting, the ReportProgress calls in OnCopyFilesDoWork would throw.
            // Cancellation is not enabled, so an export always runs to completion or to its first
            // error.
            _copyFilesBackgroundWorker.WorkerReportsProgress = true;
        }
    }
}
