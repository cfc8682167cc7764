/*
 * Settings page that lists FolderNaming entries through the shared BaseSettingsViewModel.
 * AddNewEntity passes a default FolderNaming to the repository. ShowEntityViewModel scrolls the
 * page's list box to a given entry, then selects it without publishing a selection event.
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
    public class FolderNamingSettingsViewModel : BaseSettingsViewModel<FolderNaming, IFolderNamingViewModel, IFolderNamingRepository>, IFolderNamingSettingsViewModel
    {
        public override string Name
        {
            get { return Resources.FolderNamingSettings_Name; }
        }

        public FolderNamingSettingsViewModel(IEventAggregator eventAggregator, IFolderNamingRepository repository, IFolderNamingViewModelFactory viewModelFactory)
            : base(eventAggregator, repository, viewModelFactory)
        {
        }

        public override void AddNewEntity()
        {
            var newEntity = new FolderNaming();
            Repository.AddEntity(newEntity);
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel) 
        {
            // With no view attached yet, GetView gives null and the request is dropped.
            var settingsView = (FolderNamingSettingsView)GetView();
            if (settingsView == null)
            {
                return;
            }
            // A null container means the list box has no generated item for that view model, so
            // there is nothing to bring into view.
            var itemContainer =
                (FrameworkElement)settingsView.Listbox.ItemContainerGenerator.ContainerFromItem(
                    selectedSettingViewModel);
            if (itemContainer == null)
            {
                return;
            }
            itemContainer.BringIntoView();

            ((EntityViewModel<FolderNaming>)selectedSettingViewModel).SetIsSelectedFromTreeView(true); 
        }
    }
}
