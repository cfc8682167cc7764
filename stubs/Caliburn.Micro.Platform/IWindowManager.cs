// Stand-in for Caliburn.Micro's IWindowManager (WPF platform part of Caliburn.Micro, not served):
// shows view models in windows and dialogs.
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    /// <summary>
    /// Shows a view model in a window of its own; the view is found by <see cref="ViewLocator"/>.
    /// </summary>
    public interface IWindowManager
    {
        /// <summary>
        /// Shows the view model as a modal dialog and returns the dialog result that the view model
        /// passes to <c>TryCloseAsync(bool?)</c> (null when the window is closed otherwise).
        /// </summary>
        bool? ShowDialog(object rootModel, object context = null);

        /// <summary>
        /// Activates the view model, then shows it as a modal dialog; the task ends with the dialog result.
        /// </summary>
        Task<bool?> ShowDialogAsync(object rootModel, object context = null);

        /// <summary>
        /// Activates the view model, then shows it in a window that is not modal.
        /// </summary>
        Task ShowWindowAsync(object rootModel, object context = null);
    }
}
