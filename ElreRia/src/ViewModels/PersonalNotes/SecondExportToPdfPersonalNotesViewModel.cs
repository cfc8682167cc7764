/*
 * Backs the note-selection page of the export wizard. It mirrors each personal note from the
 * repository as a selectable ExportPersonalNote in a collection stored on the export
 * configuration. Event-aggregator messages keep that list in step with notes that are added,
 * deleted or renamed. IsValid is true when at least one entry is selected, and CanSelectAll tells
 * the view whether Select All still has anything to do. Both are refreshed when an entry's
 * IsSelected changes and when an entry is added or removed.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using mResUILibrary.Helpers;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels.PersonalNotes
{
    public class SecondExportToPdfPersonalNotesViewModel : Screen, ISecondExportToPdfPersonalNotesViewModel, 
        IHandle<EntityAddedEvent<PersonalNote>>, 
        IHandle<EntityDeletedEvent<PersonalNote>>, 
        IHandle<EntityUpdatedEvent<PersonalNote>>
    {
        private readonly IExportPersonalNotesConfiguration _exportPersonalNotesConfiguration;
        private bool _isValid;

        public SecondExportToPdfPersonalNotesViewModel(IExportPersonalNotesConfiguration exportPersonalNotesConfiguration,
                                                              IPersonalNoteRepository personalNoteRepository, 
                                                              IEventAggregator eventAggregator)
        {
            _exportPersonalNotesConfiguration = exportPersonalNotesConfiguration;
            // Subscribing routes later repository changes to the HandleAsync methods below.
            eventAggregator.Subscribe(this);

            // Replaces the configuration's collection with a new empty one, and the export page
            // reads its selection from that configuration. UpdateIsValid is not called here, so
            // IsValid stays false until a selection change or an event recomputes it.
            ExportPersonalNoteCollection = new BindableCollection<ExportPersonalNote>();
            foreach (var personalNote in personalNoteRepository.GetEntities())
                AddNewExportPersonalNote(personalNote);
        }

        public Task HandleAsync(EntityAddedEvent<PersonalNote> message, CancellationToken cancellationToken)
        {
            AddNewExportPersonalNote(message.Entity);

            UpdateIsValid();
            NotifyOfPropertyChange(() => CanSelectAll);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<PersonalNote> message, CancellationToken cancellationToken)
        {
            // First throws InvalidOperationException if no entry has the deleted note's Id. The
            // handler is detached before removal so the removed wrapper no longer triggers
            // validation.
            ExportPersonalNote personalNote = ExportPersonalNoteCollection.First(x => x.PersonalNoteId == message.Entity.Id);
            personalNote.PropertyChanged -= OnExportPersonalNotePropertyChanged;
            ExportPersonalNoteCollection.Remove(personalNote);
            
            UpdateIsValid();
            NotifyOfPropertyChange(() => CanSelectAll);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<PersonalNote> message, CancellationToken cancellationToken)
        {
            // Only the title follows an update; the entry's selection state is kept.
            ExportPersonalNote personalNote = ExportPersonalNoteCollection.First(x => x.PersonalNoteId == message.Entity.Id);
            personalNote.Title = message.Entity.Name;
            return Task.CompletedTask;
        }

        public bool CanSelectAll
        {
            get
            {
                // Examples: three entries with two selected gives true; all three selected gives
                // false; an empty list gives false because of Any, even though All is true for it.
                return !ExportPersonalNoteCollection.All(x => x.IsSelected) && ExportPersonalNoteCollection.Any();
            }
        }


        
        public void SelectAll()
        {
            // Entries that raise PropertyChanged for IsSelected trigger
            // OnExportPersonalNotePropertyChanged, so IsValid and CanSelectAll are recomputed once
            // per changed entry.
            foreach (var exportPersonalNote in ExportPersonalNoteCollection)
            {
                exportPersonalNote.IsSelected = true;
            }
        }

        public BindableCollection<ExportPersonalNote> ExportPersonalNoteCollection
        {
            get { return _exportPersonalNotesConfiguration.ExportPersonalNoteCollection; }
            private set { _exportPersonalNotesConfiguration.ExportPersonalNoteCollection = value; }
        }

        public bool IsValid
        {
            get { return _isValid; }
            private set
            {
                if (value == _isValid)
                    return;

                _isValid = value;
                NotifyOfPropertyChange(() => IsValid);
            }
        }

        public void UpdateIsValid()
        {
            IsValid = ExportPersonalNoteCollection.Any(x => x.IsSelected);
        }

        private void OnExportPersonalNotePropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Other property changes, such as Title, have no effect on validity and are ignored.
            if(propertyChangedEventArgs.PropertyName == "IsSelected")
            {
                UpdateIsValid();
                NotifyOfPropertyChange(() => CanSelectAll);
            }
        }

        private void AddNewExportPersonalNote(PersonalNote personalNote)
        {
            var exportPersonalNote = new ExportPersonalNote
            {
                PersonalNoteId = personalNote.Id,
                Title = personalNote.Name
            };
            // Hooked before the entry is added, so its later selection changes update IsValid and
            // CanSelectAll.
            exportPersonalNote.PropertyChanged += OnExportPersonalNotePropertyChanged;

            ExportPersonalNoteCollection.Add(exportPersonalNote);
        }
    }
}
