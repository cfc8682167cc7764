/*
 * Declares a wizard page screen with an IsValid flag and an UpdateIsValid method.
 */
using Caliburn.Micro;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IWizardPageViewModel : IScreen
    {
        bool IsValid { get; }
        void UpdateIsValid();
    }
}
