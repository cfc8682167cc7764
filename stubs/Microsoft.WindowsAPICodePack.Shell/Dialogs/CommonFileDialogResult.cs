// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult (Windows API Code
// Pack, not served here): how a file dialog was closed.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// How the user closed a file dialog.
    /// </summary>
    public enum CommonFileDialogResult
    {
        /// <summary>
        /// The user chose a file or folder.
        /// </summary>
        Ok,

        /// <summary>
        /// The user closed the dialog without a choice.
        /// </summary>
        Cancel
    }
}
