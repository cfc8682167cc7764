/*
 * Declares a named settings view model that adds entities and shows or loads a selected setting
 * screen.
 */
using Caliburn.Micro;

namespace ElreRia.ViewModels.Interfaces
{
    public interface ISettingsViewModel : INamedViewModel
    {
        void AddNewEntity();
        void ShowEntityViewModel(IScreen selectedSettingViewModel);
        void LoadViewModel(IScreen selectedSettingViewModel);
    }
}
