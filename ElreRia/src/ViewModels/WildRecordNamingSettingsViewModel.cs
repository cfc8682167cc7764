/*
 * Settings page for wild record naming, built on the shared settings base with its repository and
 * view model factory. It exposes whether the single naming entry exists and adds new entities
 * straight to the repository. It also scrolls the list to a selected entry and re-evaluates
 * IsWildRecordNamingCreated whenever an entity is reported added or deleted.
 */
namespace ElreRia.ViewModels
{
    #region Using Directives

    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    using Caliburn.Micro;

    using ElreRia.Events.Repository;
    using ElreRia.Model;
    using ElreRia.Services.Factory.Interfaces;
    using ElreRia.Services.Repository.Interfaces;
    using ElreRia.ViewModels.Interfaces;
    using ElreRia.Views;

    #endregion

    public class WildRecordNamingSettingsViewModel
        : BaseSettingsViewModel<WildRecordNaming, IWildRecordNamingViewModel, IWildRecordNamingRepository>,
            IWildRecordNamingSettingsViewModel
    {
        #region Public Properties
        
        /// <summary>
        /// True only when the collection holds exactly one view model; zero or more than one both
        /// read false.
        /// </summary>
        public bool IsWildRecordNamingCreated => ViewModelCollection.Count == 1;

        public WildRecordNamingSettingsViewModel(IEventAggregator eventAggregator, IWildRecordNamingRepository wildRecordNamingRepository, IWildRecordNamingViewModelFactory viewModelFactory)
            : base(eventAggregator, wildRecordNamingRepository, viewModelFactory)
        {
        }

        public override string Name => Properties.Resources.WildRecordSettings_Name;

        #endregion

        #region Public Methods and Operators
        
        public override void AddNewEntity()
        {
            var entity = new WildRecordNaming();
            // Only the repository is changed here. IsWildRecordNamingCreated is refreshed by the
            // HandleAsync overrides.
            Repository.AddEntity(entity);
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            var settingsView = (WildRecordNamingSettingsView)GetView();
            if (settingsView == null)
            {
                return;
            }
            // The list may not have generated a container for this item, in which case nothing is
            // scrolled or selected.
            var elementContainer = (FrameworkElement)settingsView.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel);
            if (elementContainer == null)
            {
                return;
            }

            // Scrolls the entry into view, then marks it selected. The cast requires the item to
            // be an EntityViewModel<WildRecordNaming>.
            elementContainer.BringIntoView();
            ((EntityViewModel<WildRecordNaming>)selectedSettingViewModel).SetIsSelectedFromTreeView(true);
        }

        #endregion
        #region Public Methods and Operators

        public override Task HandleAsync(EntityAddedEvent<WildRecordNaming> message, CancellationToken cancellationToken)
        {
            base.HandleAsync(message, cancellationToken);
            // Raised after the base handling so bindings re-read the count-based property. The
            // delete handler does the same.
            NotifyOfPropertyChange(() => IsWildRecordNamingCreated);
            return Task.CompletedTask;
        }

        public override Task HandleAsync(EntityDeletedEvent<WildRecordNaming> message, CancellationToken cancellationToken)
        {
            base.HandleAsync(message, cancellationToken);
            NotifyOfPropertyChange(() => IsWildRecordNamingCreated);
            return Task.CompletedTask;
        }

        #endregion
    }
}
