/*
 * Singleton wizard page for choosing the PDF path that personal notes are exported to, with a
 * status message.
 */
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IInitialExportToPdfPersonalNotesViewModel : IWizardPageViewModel
    {
        string StatusMessage { get; }
        void BrowsePdfFile();
        string PdfFileFullPath { get; set; }
    }
}
