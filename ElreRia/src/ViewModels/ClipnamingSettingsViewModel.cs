/*
 * Settings page for clip naming entities, wiring the generic settings base to the clip naming
 * repository and view model factory. Adding creates a blank Clipnaming and only hands it to the
 * repository. Showing an entity scrolls its row in the view's list box into view and marks it
 * selected.
 */
using System.Windows;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Views;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Properties;

namespace ElreRia.ViewModels
{
    public class ClipnamingSettingsViewModel : BaseSettingsViewModel<Clipnaming, IClipnamingViewModel, IClipnamingRepository>, IClipnamingSettingsViewModel
    {
        public ClipnamingSettingsViewModel(
            IEventAggregator eventAggregator,
            IClipnamingRepository clipnamingRepository,
            IClipnamingViewModelFactory clipnamingViewModelFactory
            )
            : base(eventAggregator, clipnamingRepository, clipnamingViewModelFactory)
        {

        }

        public override string Name
        {
            get
            {
                return Resources.ClipNamingSettings_Name;
            }
        }

        public override void AddNewEntity()
        {
            Clipnaming entity = new Clipnaming();
            Repository.AddEntity(entity);
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            ClipnamingSettingsView view = GetView() as ClipnamingSettingsView;
            if (view != null)
            {
                // ContainerFromItem gives null when no container has been generated for that view
                // model, and then nothing is scrolled or selected.
                FrameworkElement container = view.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel) as FrameworkElement;
                if (container != null)
                {
                    // The cast throws if the selected screen is not an
                    // EntityViewModel<Clipnaming>.
                    container.BringIntoView();
                    ((EntityViewModel<Clipnaming>)selectedSettingViewModel).SetIsSelectedFromTreeView(true);
                }
            }

        }
    }
}
