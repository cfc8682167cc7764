/*
 * Lists group entities for the settings page and caps how many there can be. BelowGroupLimit is
 * true while the repository holds fewer than five groups, and it is re-announced after each add
 * and delete so the view reads it again. Showing a group scrolls its row in the list box into view
 * and marks it selected.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;

namespace ElreRia.ViewModels
{
    public class GroupSettingsViewModel : BaseSettingsViewModel<Group, IGroupViewModel, IGroupRepository>, IGroupSettingsViewModel
    {

        public override string Name => Properties.Resources.GroupSettings_Name;

        public GroupSettingsViewModel(IEventAggregator eventAggregator,
            IGroupRepository groupRepository,
            IGroupViewModelFactory groupViewModelFactory) : base(eventAggregator, groupRepository, groupViewModelFactory)
        {
        }

        public override void AddNewEntity()
        {
            Repository.AddEntity(new Group());
            NotifyOfPropertyChange(() => BelowGroupLimit);
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            // Returns quietly if no view is attached yet, or if the list has no container for the
            // item.
            var selectedSettingsView = (GroupSettingsView)GetView();

            if (selectedSettingsView == null)
                return;

            var selectedSettingsItem = (FrameworkElement)selectedSettingsView.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel);

            if (selectedSettingsItem == null)
                return;

            selectedSettingsItem.BringIntoView();
            ((EntityViewModel<Group>) selectedSettingViewModel).SetIsSelectedFromTreeView(true);
        }

        /// <summary>
        /// Calls the base handler first, then refreshes the limit flag, because a deletion can
        /// bring the count back under five.
        /// </summary>
        public override Task HandleAsync(Events.Repository.EntityDeletedEvent<Group> message, CancellationToken cancellationToken)
        {
            base.HandleAsync(message, cancellationToken);
            NotifyOfPropertyChange(() => BelowGroupLimit);
            return Task.CompletedTask;
        }

        public bool BelowGroupLimit
        {
            get
            {
                // Example: with four groups the count is 4 and the result is true; after a fifth
                // is added it is false.
                return Repository.GetEntities().Count() < 5 ? true : false;
            }
        }

    }
}
