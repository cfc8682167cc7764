/*
 * Manages record-profile settings: it adds blank profiles to the repository, and it brings a
 * chosen profile's list entry into view before marking it selected, in the same way as the
 * personal note settings screen.
 */
using System.Windows;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;

namespace ElreRia.ViewModels
{
    public class RecordProfileSettingsViewModel : BaseSettingsViewModel<RecordProfile, IRecordProfileViewModel, IRecordProfileRepository>, IRecordProfileSettingsViewModel
    {
        public RecordProfileSettingsViewModel(
            IEventAggregator eventAggregator,
            IRecordProfileRepository recordProfileRepository,
            IRecordProfileViewModelFactory recordProfileViewModelFactory)
            : base(eventAggregator, recordProfileRepository, recordProfileViewModelFactory)
        {
        }

        public override string Name => ElreRia.Properties.Resources.RecordProfileSettings_Name;

        public override void AddNewEntity()
        {
            // The profile is added with whatever defaults its parameterless constructor gives.
            RecordProfile recordProfile = new RecordProfile();
            Repository.AddEntity(recordProfile);
        }

        public override void ShowEntityViewModel(Caliburn.Micro.IScreen selectedSettingViewModel)
        {
            var view = (RecordProfileSettingsView)GetView();
            // If there is no view yet, or no generated container for the item, the call ends
            // before anything is selected. The later cast throws if the screen is not an
            // EntityViewModel<RecordProfile>.
            if (view == null) return;

            var container =
                (FrameworkElement)view.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel);

            if (container == null)
                return;

            container.BringIntoView();

            var viewModel = (EntityViewModel<RecordProfile>)selectedSettingViewModel;
            viewModel.SetIsSelectedFromTreeView(true);
        }
    }
}
