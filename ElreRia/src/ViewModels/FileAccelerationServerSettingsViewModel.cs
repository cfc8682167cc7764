/*
 * Settings page that lists FileAccelerationServer entries through the shared
 * BaseSettingsViewModel. It adds blank servers through the repository and, on request, scrolls the
 * page's list box to a given entry's view model. That entry is then marked selected without
 * publishing a selection event.
 */
using System.Windows;
using Caliburn.Micro;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;
using ElreRia.Model;
using ElreRia.Properties;

namespace ElreRia.ViewModels
{
    public class FileAccelerationServerSettingsViewModel : BaseSettingsViewModel<FileAccelerationServer, IFileAccelerationServerViewModel, IFileAccelerationServerRepository>,
        IFileAccelerationServerSettingsViewModel
    {
        public override string Name
        {
            get { return Resources.FileAccelerationServerSettings_Name; }
        }

        public FileAccelerationServerSettingsViewModel(IEventAggregator eventAggregator,
            IFileAccelerationServerRepository repository,
            IFileAccelerationServerViewModelFactory viewModelFactory)
            : base(eventAggregator, repository, viewModelFactory)
        {
        }

        public override void AddNewEntity()
        {
            // The new server starts with default values; this method hands it only to the
            // repository and does not touch the list itself.
            var newEntity = new FileAccelerationServer();
            Repository.AddEntity(newEntity);
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            // GetView returns null until a view is attached, and in that case there is nothing to
            // scroll.
            var settingsView = (FileAccelerationServerSettingsView)GetView();
            if (settingsView == null)
            {
                return;
            }
            // ContainerFromItem gives null when the list box has no generated container for that
            // view model, for example when the item is not in its items.
            var itemContainer =
                (FrameworkElement)settingsView.Listbox.ItemContainerGenerator.ContainerFromItem(
                    selectedSettingViewModel);
            if (itemContainer == null)
            {
                return;
            }
            itemContainer.BringIntoView();

            ((EntityViewModel<FileAccelerationServer>)selectedSettingViewModel).SetIsSelectedFromTreeView(true); 
        }
    }
}
