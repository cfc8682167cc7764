/*
 * Declares a Caliburn.Micro screen that shows a message and an icon for a clip and lets the user
 * choose its name, offering an original name and a name from clipnaming, with the choice held in
 * ClipnameType.
 */
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IRecordAgainViewModel : IScreen
    {
        string Message { get; }
        ImageSource Icon { get; }
        IClip Clip { get; }

        string ClipNameFromClipnaming { get; }
        string SelectedClipName { get; set; }
        ClipnameType ClipnameType { get; set; }
        string OriginalClipNameText { get; }
        string FromClipnamingText { get; }
        bool HasClipnaming { get; }
    }
}
