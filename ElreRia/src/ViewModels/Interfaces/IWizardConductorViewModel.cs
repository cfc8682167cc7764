/*
 * Declares a Caliburn.Micro conductor over a collection of wizard pages. It exposes the current
 * page and its index, back and next moves, and a MahApps transition type.
 */
using Caliburn.Micro;
using MahApps.Metro.Controls;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IWizardConductorViewModel : IConductor
    {
        TransitionType ViewTransition { get; }
        IObservableCollection<IWizardPageViewModel> WizardViewModels { get; }
        IWizardPageViewModel CurrentWizardViewModel { get; }
        int CurrentViewIndex { get; }
        void GoToBackView();
        void GoToNextView();
    }
}
