/*
 * Manages personal-note settings: it adds new notes to the repository, and when a note's view
 * model is chosen it scrolls that entry into view in the list and marks it selected. The export
 * view model is only stored for binding.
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
    public class PersonalNoteSettingsViewModel : BaseSettingsViewModel<PersonalNote, IPersonalNoteViewModel, IPersonalNoteRepository>, IPersonalNoteSettingsViewModel
    {
        public PersonalNoteSettingsViewModel(
            IEventAggregator eventAggregator,
            IPersonalNoteRepository repository,
            IPersonalNoteViewModelFactory viewModelFactory,
            PersonalNotes.IExportPersonalNotesViewModel exportPersonalNotesViewModel)
            : base(eventAggregator, repository, viewModelFactory)
        {
            ExportPersonalNotesViewModel = exportPersonalNotesViewModel;
        }

        public PersonalNotes.IExportPersonalNotesViewModel ExportPersonalNotesViewModel { get; private set; }

        public override string Name
        {
            get
            {
                return Properties.Resources.PersonalNoteSettings_Name;
            }
        }

        public override void AddNewEntity()
        {
            // The note is stamped with local time at creation, and nothing else is set before it
            // goes to the repository.
            PersonalNote personalNote = new PersonalNote
            {
                CreationDate = System.DateTime.Now,
            };
            Repository.AddEntity(personalNote);
        }

        public override void ShowEntityViewModel(Caliburn.Micro.IScreen selectedSettingViewModel)
        {
            // GetView returns null until a view is attached. ContainerFromItem returns null when
            // the item has no generated container, for example an item not yet realized in a
            // virtualizing list. In either case the method returns without marking the item.
            var view = (PersonalNoteSettingsView)GetView();
            if (view == null) return;

            var container =
                (FrameworkElement)view.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel);

            if (container == null)
                return;

            container.BringIntoView();

            // This cast throws if the screen passed in is not an EntityViewModel<PersonalNote>.
            var viewModel = (EntityViewModel<PersonalNote>)selectedSettingViewModel;
            viewModel.SetIsSelectedFromTreeView(true);
        }
    }
}
