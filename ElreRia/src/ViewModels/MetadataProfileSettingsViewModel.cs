/*
 * A settings page for metadata profiles built on the shared settings base class, which receives
 * the repository and view model factory. It overrides the page name, leaves adding a new profile
 * without any action, and scrolls to and marks the chosen profile in its list.
 */
using System.Security.Policy;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services;
using ElreRia.Services.Factory;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;

namespace ElreRia.ViewModels
{
    public class MetadataProfileSettingsViewModel : BaseSettingsViewModel<MetadataProfile, IMetadataProfileViewModel,
        IMetadataProfileRepository>, IMetadataProfileSettingsViewModel
    {
        public MetadataProfileSettingsViewModel(IEventAggregator eventAggregator,
            IMetadataProfileRepository repository, IMetadataViewModelFactory viewModelFactory) : base(eventAggregator, repository, viewModelFactory)
        {
        }

        public override string Name { get { return "Metadata Profile"; } }

        public override void AddNewEntity()
        {
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            // When no view is attached yet the method returns without doing anything.
            var mvs = (MetadataProfileSettingsView)GetView();

            if (mvs == null)
                return;

            // The item has no container when it is not in the list or its container has not been
            // generated; in that case nothing is scrolled or selected.
            var container =
                (FrameworkElement)mvs.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel);
            if (container == null) return;

            container.BringIntoView();
            ((EntityViewModel<MetadataProfile>)selectedSettingViewModel).SetIsSelectedFromTreeView(true);
        }
    }
}
