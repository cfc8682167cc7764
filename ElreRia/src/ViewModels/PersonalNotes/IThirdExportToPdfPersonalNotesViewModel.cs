using System.Windows.Media.Imaging;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels.PersonalNotes
{
    /// <summary>
    /// Singleton final PDF export page that reports status through an icon and message.
    /// </summary>
    [Singleton]
    public interface IThirdExportToPdfPersonalNotesViewModel : IWizardPageViewModel
    {
        /// <summary>
        /// Icon shown next to ExportStatusMessage to reflect export outcome.
        /// </summary>
        BitmapSource ExportStatusIcon { get; set; }
        string ExportStatusMessage { get; }

        /// <summary>
        /// Method is used to export the PersonalNotes to a PDF file
        /// </summary>
        void ExportToPdf();

        /// <summary>
        /// Method is used to open the exported PDF file
        /// </summary>
        void OpenPdf();

        /// <summary>
        /// Prevents closing the window if this is true
        /// </summary>
        bool IsExporting { get; set; }
    }
}
