// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (Windows API Code
// Pack, not served here): picks a folder or a file with the Windows Forms dialogs.
using System;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Lets the user pick a folder (<see cref="IsFolderPicker"/>) or a file; the choice is in
    /// <see cref="FileName"/>.
    /// </summary>
    public sealed class CommonOpenFileDialog : IDisposable
    {
        private Forms.CommonDialog _dialog;

        /// <summary>
        /// Whether a folder is picked rather than a file.
        /// </summary>
        public bool IsFolderPicker { get; set; }

        /// <summary>
        /// The text shown as the dialog's title or description.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The directory shown when <see cref="InitialDirectory"/> is empty.
        /// </summary>
        public string DefaultDirectory { get; set; }

        /// <summary>
        /// The directory shown first.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Whether several files may be picked (file picker only).
        /// </summary>
        public bool Multiselect { get; set; }

        /// <summary>
        /// The folder or the (first) file picked.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Shows the dialog over the active window.
        /// </summary>
        public CommonFileDialogResult ShowDialog()
        {
            return Show(null);
        }

        /// <summary>
        /// Shows the dialog over <paramref name="ownerWindow"/>.
        /// </summary>
        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            return Show(ownerWindow == null ? null : new OwnerWindow(new WindowInteropHelper(ownerWindow).Handle));
        }

        public void Dispose()
        {
            _dialog?.Dispose();
            _dialog = null;
        }

        private CommonFileDialogResult Show(Forms.IWin32Window owner)
        {
            Dispose();
            var directory = string.IsNullOrEmpty(InitialDirectory) ? DefaultDirectory : InitialDirectory;
            Forms.DialogResult result;
            if (IsFolderPicker)
            {
                var folderDialog = new Forms.FolderBrowserDialog
                {
                    Description = Title,
                    SelectedPath = directory ?? string.Empty,
                    ShowNewFolderButton = true
                };
                _dialog = folderDialog;
                result = owner == null ? folderDialog.ShowDialog() : folderDialog.ShowDialog(owner);
                if (result == Forms.DialogResult.OK)
                {
                    FileName = folderDialog.SelectedPath;
                }
            }
            else
            {
                var fileDialog = new Forms.OpenFileDialog
                {
                    Title = Title,
                    InitialDirectory = directory ?? string.Empty,
                    Multiselect = Multiselect
                };
                _dialog = fileDialog;
                result = owner == null ? fileDialog.ShowDialog() : fileDialog.ShowDialog(owner);
                if (result == Forms.DialogResult.OK)
                {
                    FileName = fileDialog.FileName;
                }
            }

            return result == Forms.DialogResult.OK ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        private sealed class OwnerWindow : Forms.IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
