/*
 * Declares a wizard page that lists personal notes for PDF export, with a SelectAll action that
 * CanSelectAll guards.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels.PersonalNotes
{
    [Singleton]
    public interface ISecondExportToPdfPersonalNotesViewModel : IWizardPageViewModel
    {
        BindableCollection<ExportPersonalNote> ExportPersonalNoteCollection { get; }

        bool CanSelectAll { get; }

        void SelectAll();
    }
}
