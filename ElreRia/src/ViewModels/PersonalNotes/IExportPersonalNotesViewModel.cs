using Caliburn.Micro;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels.PersonalNotes
{
    /// <summary>
    /// The collapsible wizard that exports personal notes to a PDF file: Back and Next are allowed
    /// by their guards.
    /// </summary>
    public interface IExportPersonalNotesViewModel : IWizardConductorViewModel, ICollapsable, IScreen
    {
        bool CanGoToBackView { get; }
        bool CanGoToNextView { get; }
    }
}
