/*
 * Lists InterplayServer settings entries by building on the generic settings base class with this
 * repository and view-model factory. It adds blank servers through the repository and can scroll a
 * chosen entry into view in its list box, marking it selected.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Properties;
using System.Windows;
using System.Windows.Controls;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Services.Factory.Interfaces;
using IInterplayServerSettingsViewModel = ElreRia.ViewModels.Interfaces.IInterplayServerSettingsViewModel;
using IInterplayServerViewModel = ElreRia.ViewModels.Interfaces.IInterplayServerViewModel;
using Views_InterplayServerSettingsView = ElreRia.Views.InterplayServerSettingsView;

namespace ElreRia.ViewModels
{
    public class InterplayServerSettingsViewModel : BaseSettingsViewModel<InterplayServer, IInterplayServerViewModel, IInterplayServerRepository>, IInterplayServerSettingsViewModel
    {
        #region Constructor

        public InterplayServerSettingsViewModel(
            IEventAggregator eventAggregator,
            IInterplayServerRepository repository,
            IInterplayServerViewModelFactory viewModelFactory)
            : base(eventAggregator, repository, viewModelFactory)
        {
        }

        #endregion Constructor

        #region Properties

        public override string Name
        {
            get { return Resources.InterplaySettings_Name; }
        }

        #endregion

        #region Methods

        public override void AddNewEntity()
        {
            // A new server with default values is added only to the repository. No view model is
            // created here.
            Repository.AddEntity(new InterplayServer());
        }

        /// <summary>
        /// Returns without effect if no view is attached or the list box has no container generated
        /// for the item. Both casts throw if the view or the selected screen is of another type.
        /// </summary>
        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            var view = (Views_InterplayServerSettingsView)GetView();
            if (view == null)
                return;
            var container = (FrameworkElement)view.Listbox
                .ItemContainerGenerator
                .ContainerFromItem(selectedSettingViewModel);
            if (container == null)
                return;
            container.BringIntoView();
            ((EntityViewModel<InterplayServer>) selectedSettingViewModel).SetIsSelectedFromTreeView(true);
        }

        #endregion Methods
    }
}
