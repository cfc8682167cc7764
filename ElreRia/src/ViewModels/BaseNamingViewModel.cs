/*
 * Backs an editor for a naming template, the ordered list of metadata elements on a BaseNaming
 * entity. Palettes of system, separator and key-value metadata naming elements are offered for
 * dragging. Drops and aggregator events add, remove, reorder or update the entity's metadata
 * elements and persist them through the naming repository. Each change then rebuilds
 * TemplateElementViewModels from the elements ordered by Index, and that rebuild re-runs
 * ValidateNaming. Subclasses supply CreateMetadataElement, which turns a palette item or event
 * into a TMetadataElement at a given index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using mResUILibrary;
using mResUILibrary.Helpers;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// The constraint ties TBaseNaming to BaseNaming&lt;TMetadataElement&gt;, so
    /// Entity.MetadataElements holds exactly the element type that CreateMetadataElement returns
    /// and that the repository casts below expect.
    /// </summary>
    public abstract class BaseNamingViewModel<TBaseNaming, TMetadataElement> : 
        NamedEntityViewModel<TBaseNaming>,
        INamingViewModel<TBaseNaming, TMetadataElement>,
        ICollapsable,
        IHandle<EntityUpdatedEvent<MetadataProfile>>, 
        IHandle<EntityAddedEvent<KeyValueMetadata>>, 
        IHandle<EntityPropertyChanged<KeyValueMetadata>>,
        IHandle<EntityDeletedEvent<KeyValueMetadata>>,
        IHandle<AddNamingElementEvent>,
        IHandle<DeleteTemplateElementEvent>,
        IHandle<UpdatedTemplateElementEvent>,
        IDropTarget
        where TBaseNaming : BaseNaming<TMetadataElement> 
        where TMetadataElement : IMetadataElement
    {
        /// <summary>
        /// Set by Dispose(bool) so that unsubscribing from the event aggregator runs at most once,
        /// however often Dispose is called.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Holds "" when there is nothing to warn about; ValidateNaming clears it and may then set
        /// one of its two messages.
        /// </summary>
        private string _friendlyEntityWarning;
        private bool _isCollapsed;

        /// <summary>
        /// Called by drops and by AddNamingElementEvent. The index is the position the new element
        /// will take: Count for an append, or the drop's InsertIndex.
        /// </summary>
        protected abstract TMetadataElement CreateMetadataElement(int index, IHaveNamingElement haveNamingElement);

        protected abstract TMetadataElement CreateMetadataElement(int index, IMetadataElement metadataElement);

        /// <summary>
        /// Stores validity on the entity rather than in the view model. ValidateNaming sets it on
        /// every template rebuild.
        /// </summary>
        public virtual bool IsValid
        {
            get { return Entity.IsValid; }

            set
            {
                // The early return keeps ValidateNaming from raising change notifications when it
                // writes true and the value was already true.
                if (value == Entity.IsValid) return;
                Entity.IsValid = value;
                NotifyOfPropertyChange(() => IsValid);
                // HasValidationErrors is notified together with IsValid, so bindings to either
                // property refresh when validity flips.
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        /// <summary>
        /// Caliburn.Micro uses this as the guard for ResetTemplate. ValidateNaming raises its
        /// change, because the property has no setter of its own.
        /// </summary>
        public bool CanResetTemplate
        {
            get { return Entity.MetadataElements.Any(); }
        }

        /// <summary>
        /// Stamped on every NamingElement built here. HandleAsync(AddNamingElementEvent) also
        /// compares it, so an element is only added to a naming of the same kind.
        /// </summary>
        public NamingKind NamingKind { get; set; }

        /// <summary>
        /// Construction order matters. The system palette collection must exist before it is
        /// filled. The key-value palette is built only when the entity starts expanded.
        /// TemplateElementViewModels must exist before CreateTemplateItemViewModels clears it, and
        /// that call runs ValidateNaming.
        /// </summary>
        protected BaseNamingViewModel(
            IEventAggregator eventAggregator, 
            INamingRepository<TBaseNaming, TMetadataElement> namingRepository, 
            IMetadataProfileRepository metadataProfileRepository,
            TBaseNaming entity,
            string entityFriendlyName,
            NamingKind namingKind
            ) : 
            base(eventAggregator, entity, namingRepository, entityFriendlyName)
        {
            // An entity that already has a Name starts collapsed, so its key-value palette is not
            // built until the user expands it.
            if (entity.Name != null) IsCollapsed = true;
            MetadataProfileRepository = metadataProfileRepository;
            NamingKind = namingKind;
            // Created here because CreateSystemNamingElementViewModels appends to this collection.
            // The separator method, by contrast, assigns a fresh collection itself.
            SystemNamingElementViewModels = new BindableCollection<INamingElementViewModel>();
            CreateSystemNamingElementViewModels();
            CreateSeparatorNamingElementViewModels();
            // Created before any fill, so the IsCollapsed setter and the event handlers always
            // find a collection to use.
            KeyValueMetadataNamingElementViewModels = new BindableCollection<IKeyValueMetadataNamingElementViewModel>();
            if (!IsCollapsed) CreateKeyValueMetadataNamingElementViewModels();
            
            TemplateElementViewModels = new BindableCollection<TemplateElementViewModel>();
            CreateTemplateItemViewModels();
            
            ValidateInput("Name");
        }

        /// <summary>
        /// Expanding fills the key-value palette lazily, and only while it is empty, so later
        /// toggles keep the existing items. If the profile has no key-value entities, the palette
        /// stays empty and each expand queries the repository again.
        /// </summary>
        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            set
            {
                if (value == _isCollapsed) return;
                _isCollapsed = value;
                if (!_isCollapsed && KeyValueMetadataNamingElementViewModels != null && KeyValueMetadataNamingElementViewModels.Count() == 0)
                {
                    CreateKeyValueMetadataNamingElementViewModels();
                }
                NotifyOfPropertyChange(() => IsCollapsed);
            }
        }

        /// <summary>
        /// Goes through the IsCollapsed setter so the lazy palette build and the change
        /// notification both happen.
        /// </summary>
        public void ToggleIsCollapsed()
        {
            IsCollapsed = !IsCollapsed;
        }

        /// <summary>
        /// Routes to Dispose(true), which unsubscribes this handler from the event aggregator.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Two payloads are accepted as inserts. The first is a palette naming element whose
        /// NamingId equals this entity's Id, so an item built by another naming view model is
        /// refused. The second is any existing template metadata element being moved. For any other
        /// payload, dropInfo is left unchanged.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            var dataHaveNamingElement = dropInfo.Data as IHaveNamingElement;
            if (dataHaveNamingElement != null && dataHaveNamingElement.NamingElement.NamingId == Entity.Id)
            {
                dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
                dropInfo.Effects = DragDropEffects.Move;
                return;
            }

            if (dropInfo.Data is IHaveMetadataElement)
            {
                dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
                dropInfo.Effects = DragDropEffects.Move;
                return;
            }
        }

        /// <summary>
        /// A naming element becomes a new metadata element. Anything else is cast to
        /// IHaveMetadataElement and treated as a move, which relies on DragOver having accepted
        /// only those two kinds.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            var namingElementViewModel = dropInfo.Data as IHaveNamingElement;
            if (namingElementViewModel != null)
            {
                NamingElementDropped(dropInfo, namingElementViewModel);
                return;
            }

            TemplateElementDropped(dropInfo, (IHaveMetadataElement) dropInfo.Data);
        }

        /// <summary>
        /// Asks for confirmation with the entity's name, or "" when the entity is not an
        /// INamedEntity. On Yes, every metadata element is removed through the repository before
        /// the entity itself is deleted, inside a MouseWait scope. Any other answer does nothing.
        /// </summary>
        public override void CanDelete()
        {
            string name = "";
            var namedEntity = Entity as INamedEntity;
            if (namedEntity != null) name = namedEntity.Name;

            MessageBoxResult result = MessageBoxHelper.PromptDeleteEntity(EntityTypeName, name);
            if (result == MessageBoxResult.Yes)
            {
                using (new MouseWait())
                {
                    RemoveAllMetadataElements();
                    EntityRepository.DeleteEntity(Entity);
                }
            }
        }

        /// <summary>
        /// Every naming view model receives this event. The filter on both NamingId and NamingKind
        /// makes only the matching one react. The message itself is cast to IHaveNamingElement, and
        /// the new element is appended at index Count.
        /// </summary>
        public Task HandleAsync(AddNamingElementEvent message, CancellationToken cancellationToken)
        {
            if (message.NamingElement.NamingId != Entity.Id || 
                message.NamingElement.NamingKind != NamingKind) return Task.CompletedTask;
            
            AddMetadataElementToEntity(CreateMetadataElement(Entity.MetadataElements.Count, (IHaveNamingElement) message));
            return Task.CompletedTask;
        }

        /// <summary>
        /// An unknown Id is a no-op. Otherwise the element is removed from the entity and the
        /// repository, and the indexes are compacted (for example 0,1,3 becomes 0,1,2) before the
        /// rebuild.
        /// </summary>
        public Task HandleAsync(DeleteTemplateElementEvent message, CancellationToken cancellationToken)
        {
            var metadataElement = Entity.MetadataElements.FirstOrDefault(x => x.Id == message.MetadataElement.Id);
            if (metadataElement == null) return Task.CompletedTask;

            Entity.MetadataElements.Remove(metadataElement);
            ((INamingRepository<TBaseNaming, TMetadataElement>) EntityRepository).RemoveMetadataElement(Entity, metadataElement);

            ReorderMetadataElementsIndexes();
            CreateTemplateItemViewModels();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Copies only Value onto the matching element and persists it. TemplateElementViewModels
        /// are not rebuilt here.
        /// </summary>
        public Task HandleAsync(UpdatedTemplateElementEvent message, CancellationToken cancellationToken)
        {
            var metadataElement = Entity.MetadataElements.FirstOrDefault(x => x.Id == message.MetadataElement.Id);
            if (metadataElement == null) return Task.CompletedTask;

            metadataElement.Value = message.MetadataElement.Value;
            ((INamingRepository<TBaseNaming, TMetadataElement>) EntityRepository).UpdateMetadataElement(Entity, metadataElement);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Appends a palette item for the new key-value metadata. The other key-value handlers do
        /// not marshal their work onto the UI thread in the same way this one does not; here the
        /// add runs directly.
        /// </summary>
        public Task HandleAsync(EntityAddedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            KeyValueMetadataNamingElementViewModels.Add(CreateViewModelForKeyValueMetadata(message.Entity));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs on the UI thread because it changes bound collections. Palette items are matched by
        /// comparing their KeyValueMetadata with ==. Afterwards the indexes are compacted and the
        /// template is rebuilt so its rendered strings are recomputed.
        /// </summary>
        public Task HandleAsync(EntityDeletedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            Execute.BeginOnUIThread(() =>
                                    {
                                        KeyValueMetadataNamingElementViewModels.Remove(x => x.NamingElement.KeyValueMetadata == message.Entity);
                                        ReorderMetadataElementsIndexes();
                                        CreateTemplateItemViewModels();
                                    });
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityPropertyChanged<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            // We need to refresh the TemplateItemViewModels whenever a related KeyValueMetadata Value changes
            Execute.BeginOnUIThread(() =>
                                    {
                                        // Property names other than the three handled cases are
                                        // ignored.
                                        switch (message.PropertyName)
                                        {
                                            // Colour changes only need bindings to re-read
                                            // BackgroundColor; no data is copied.
                                            case "BackgroundColor":
                                                RefreshMetadataBackgroundColorInTemplateAndNamingElements(message.Entity);
                                                break;
                                            // A new Value changes the rendered template strings
                                            // and the palette item's displayed value.
                                            case "Value":
                                                RefreshMetadataValueInTemplateAndNamingElements(message.Entity);
                                                break;
                                            // IsReadOnly is copied into each NamingElement when
                                            // its palette item is created, so the whole palette is
                                            // rebuilt rather than patched.
                                            case "IsReadOnly":
                                                CreateKeyValueMetadataNamingElementViewModels();
                                                break;
                                        }
                                    });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds both the template and the key-value palette. If the profile now has no
        /// key-value entities, CreateKeyValueMetadataNamingElementViewModels returns early and the
        /// old palette items remain.
        /// </summary>
        public virtual Task HandleAsync(EntityUpdatedEvent<MetadataProfile> message, CancellationToken cancellationToken)
        {
            Execute.BeginOnUIThread(() =>
                                    {
                                        CreateTemplateItemViewModels();
                                        CreateKeyValueMetadataNamingElementViewModels();
                                    });
            return Task.CompletedTask;
        }

        public BindableCollection<IKeyValueMetadataNamingElementViewModel> KeyValueMetadataNamingElementViewModels
        {
            get; set;
        }

        public IMetadataProfileRepository MetadataProfileRepository
        {
            get; set;
        }

        public BindableCollection<INamingElementViewModel> SystemNamingElementViewModels
        {
            get; set;
        }

        /// <summary>
        /// Replaced as a whole by CreateSeparatorNamingElementViewModels rather than filled in
        /// place.
        /// </summary>
        public BindableCollection<INamingElementViewModel> SeparatorNamingElementViewModels
        {
            get; set;
        }
        
        public BindableCollection<TemplateElementViewModel> TemplateElementViewModels
        {
            get; set;
        }

        public string FriendlyEntityWarning
        {
            get { return _friendlyEntityWarning; }
            set
            {
                if (value == _friendlyEntityWarning) return;
                _friendlyEntityWarning = value;
                NotifyOfPropertyChange(() => FriendlyEntityWarning);
            }
        }

        /// <summary>
        /// Only Yes acts; No and Cancel leave the template untouched. After clearing, the rebuild
        /// runs ValidateNaming, which marks the now-empty template invalid.
        /// </summary>
        public virtual void ResetTemplate()
        {
            string message = "Do you want to reset Template?";

            MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Exclamation, "Yes", "No","Cancel");
            if (result == MessageBoxResult.Yes)
            {
                RemoveAllMetadataElements();
                EntityRepository.UpdateEntity(Entity);
                CreateTemplateItemViewModels();
            }
        }

        /// <summary>
        /// Iterates over a ToList snapshot, because removing items from MetadataElements while
        /// enumerating it directly would throw.
        /// </summary>
        protected void RemoveAllMetadataElements()
        {
            foreach (var e in Entity.MetadataElements.ToList())
            {
                Entity.MetadataElements.Remove(e);
                ((INamingRepository<TBaseNaming, TMetadataElement>) EntityRepository).RemoveMetadataElement(Entity, e);
            }
        }

        /// <summary>
        /// Copies the key-value metadata's fields into a new NamingElement at creation time. Later
        /// Value changes are pushed by the refresh method. NamingId is set to this entity so that
        /// DragOver accepts the item here.
        /// </summary>
        protected IKeyValueMetadataNamingElementViewModel CreateViewModelForKeyValueMetadata(KeyValueMetadata keyValueMetadata)
        {
            return new KeyValueMetadataNamingElementViewModel(
                EventAggregator,
                keyValueMetadata.Name,
                new NamingElement(NamingKind)
                {
                    KeyValueMetadataId = keyValueMetadata.Id,
                    KeyValueMetadata = keyValueMetadata,
                    MetadataValueType = keyValueMetadata.MetadataValueType,
                    MetadataType = keyValueMetadata.MetadataType,
                    Value = keyValueMetadata.Value,
                    Name = keyValueMetadata.Name,
                    Separator = Separator.None,
                    IsReadOnly = keyValueMetadata.IsReadOnly,
                    NamingId = Entity.Id,
                    ValueMaxChars = keyValueMetadata.ValueMaxChars
                });
        }

        /// <summary>
        /// Appends the element, persists the entity and rebuilds. The caller must already have
        /// given the element an index at the end, as HandleAsync does with Count.
        /// </summary>
        protected void AddMetadataElementToEntity(TMetadataElement metadataElement)
        {
            Entity.MetadataElements.Add(metadataElement);
            EntityRepository.UpdateEntity(Entity);
            CreateTemplateItemViewModels();
        }

        /// <summary>
        /// Pairs the i-th string from GetTemplateCollection with the i-th element in Index order.
        /// For elements with indexes 2,0,1, the strings are matched to the elements holding 0, 1
        /// and 2 in turn. If the template collection is longer than the element list, the indexer
        /// throws. The free-label flag is true only for a GenericLabel with FreeLabel value type.
        /// </summary>
        protected void CreateTemplateItemViewModels()
        {
            TemplateElementViewModels.Clear();
            var templateCollection = Entity.GetTemplateCollection();
            var orderedMetadataElements = new List<TMetadataElement>(Entity.MetadataElements.OrderBy(x => x.Index));
            for (int i = 0; i < templateCollection.Count; i++)
            {
                var name = templateCollection[i];
                var metadataElement = orderedMetadataElements[i];
                TemplateElementViewModels.Add(new TemplateElementViewModel(EventAggregator, metadataElement, name,
                    metadataElement.MetadataType == MetadataType.GenericLabel
                    && metadataElement.MetadataValueType == MetadataValueType.FreeLabel));
            }

            // Every rebuild ends in validation, so all paths that change the template also refresh
            // IsValid, the warning and CanResetTemplate.
            ValidateNaming();
        }

        /// <summary>
        /// Moves an element by giving it InsertIndex and shifting every other element at or after
        /// that index by one, then compacting. For example, with A0 B1 C2 D3, dropping D at 1 gives
        /// D1 B2 C3, so the order becomes A, D, B, C with indexes 0 to 3. First throws if the
        /// dragged Id is not among this entity's elements.
        /// </summary>
        protected void TemplateElementDropped(IDropInfo dropInfo, IHaveMetadataElement templateElementViewModel)
        {
            var templateMetadataToChange = Entity.MetadataElements.First(x => x.Id == templateElementViewModel.MetadataElement.Id);
            templateMetadataToChange.Index = dropInfo.InsertIndex;
            foreach (var otherMetadataElement in Entity.MetadataElements)
            {
                if (otherMetadataElement.Id == templateMetadataToChange.Id) continue;
                if (otherMetadataElement.Index >= dropInfo.InsertIndex)
                {
                    otherMetadataElement.Index++;
                }
            }
            ReorderMetadataElementsIndexes();
            CreateTemplateItemViewModels();
        }

        /// <summary>
        /// The rules are checked in order. An empty template is invalid. A template with elements
        /// but none of the listed types stays valid but gets a uniqueness warning; for example,
        /// separators plus an Editable Label produce that warning. UpdateBorderColor runs last, so
        /// it sees the final state.
        /// </summary>
        protected virtual void ValidateNaming()
        {
            IsValid = true;
            FriendlyEntityWarning = "";

            if (!Entity.MetadataElements.Any())
            {
                IsValid = false;
                FriendlyEntityWarning = "Template is empty. Please add a Metadata element";
            }
            else if (Entity.MetadataElements.All(x => x.MetadataType != MetadataType.ChannelName
                                                      && x.MetadataType != MetadataType.Date
                                                      && x.MetadataType != MetadataType.ClipStartTimecode
                                                      && x.MetadataType != MetadataType.Time
                                                      && x.MetadataType != MetadataType.Uuid
                                                      && x.MetadataType != MetadataType.Act
                                                      && x.MetadataType != MetadataType.Scene
                                                      && x.MetadataType != MetadataType.Take
                                                      ))
            {
                FriendlyEntityWarning = "Template generated may not be unique";
            }

            NotifyOfPropertyChange(()=>CanResetTemplate);
            UpdateBorderColor();
        }

        /// <summary>
        /// Rewrites Index to 0..n-1 in current Index order and persists the entity. Because OrderBy
        /// is stable, equal indexes keep their collection order. For example 0,2,5 becomes 0,1,2.
        /// </summary>
        protected void ReorderMetadataElementsIndexes()
        {
            var index = 0;
            foreach (var metadataElement in Entity.MetadataElements.OrderBy(x => x.Index))
            {
                metadataElement.Index = index;
                index++;
            }

            EntityRepository.UpdateEntity(Entity);
        }

        /// <summary>
        /// When the profile has no key-value entities, the method returns before Clear, so existing
        /// palette items are kept rather than emptied.
        /// </summary>
        protected virtual void CreateKeyValueMetadataNamingElementViewModels()
        {
            if (MetadataProfileRepository.GetKeyValueMetadataEntities().Count() == 0) return;
            KeyValueMetadataNamingElementViewModels.Clear();
            foreach (var keyValueMetadata in MetadataProfileRepository.GetKeyValueMetadataEntities())
            {
                KeyValueMetadataNamingElementViewModels.Add(CreateViewModelForKeyValueMetadata(keyValueMetadata));
            }
        }

        /// <summary>
        /// Three read-only fixed separators that differ only in label and Value. Each has NamingId
        /// set so DragOver accepts it for this entity.
        /// </summary>
        protected virtual void CreateSeparatorNamingElementViewModels()
        {
            var collection = new BindableCollection<INamingElementViewModel>();
            collection.Add(new NamingElementViewModel(EventAggregator, "- (Hyphen)",
                                                new NamingElement(NamingKind)
                                                {
                                                    Separator = Separator.None,
                                                    MetadataType = MetadataType.Separator,
                                                    Name = MetadataType.Separator.ToFriendlyString(),
                                                    Value = "-",
                                                    MetadataValueType = MetadataValueType.Fixed,
                                                    IsReadOnly = true,
                                                    NamingId = Entity.Id
                                                }));
            collection.Add(new NamingElementViewModel(EventAggregator, ". (Dot)",
                                                new NamingElement(NamingKind)
                                                {
                                                    Separator = Separator.None,
                                                    MetadataType = MetadataType.Separator,
                                                    Name = MetadataType.Separator.ToFriendlyString(),
                                                    Value = ".",
                                                    MetadataValueType = MetadataValueType.Fixed,
                                                    IsReadOnly = true,
                                                    NamingId = Entity.Id
                                                }));
            collection.Add(new NamingElementViewModel(EventAggregator, "_ (Underscore)",
                                                new NamingElement(NamingKind)
                                                {
                                                    Separator = Separator.None,
                                                    MetadataType = MetadataType.Separator,
                                                    Name = MetadataType.Separator.ToFriendlyString(),
                                                    Value = "_",
                                                    MetadataValueType = MetadataValueType.Fixed,
                                                    IsReadOnly = true,
                                                    NamingId = Entity.Id
                                                }));
            
            SeparatorNamingElementViewModels = collection;
        }

        /// <summary>
        /// Appends to the collection created in the constructor. Editable Label is the only item
        /// that is not read-only and the only one of FreeLabel type, starting with Value "LABEL".
        /// Date and Time carry a default format as their Value.
        /// </summary>
        protected virtual void CreateSystemNamingElementViewModels()
        {
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Channel Name",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.ChannelName,
                    Name = MetadataType.ChannelName.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Tape Name",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.TapeName,
                    Name = MetadataType.TapeName.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "UUID",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.Uuid,
                    Name = MetadataType.Uuid.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new DateNamingElementViewModel(EventAggregator,
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.Date,
                    Name = MetadataType.Date.ToFriendlyString(),
                    Value = Date.YYYYMMDD.ToString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new TimeNamingElementViewModel(EventAggregator,
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.Time,
                    Name = MetadataType.Time.ToFriendlyString(),
                    Value = Time.HHMMSS.ToString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new ClipStartTimecodeNamingElementViewModel(EventAggregator,
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.ClipStartTimecode,
                    Name = MetadataType.ClipStartTimecode.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Record Profile Name",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.RecordProfileName,
                    Name = MetadataType.RecordProfileName.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Codec Name",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.CodecName,
                    Name = MetadataType.CodecName.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Wrapper Name",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.WrapperName,
                    Name = MetadataType.WrapperName.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Camera Clip Name",
                new NamingElement(NamingKind)
                {
                Separator = Separator.None,
                MetadataType = MetadataType.CameraClipName,
                Name = MetadataType.CameraClipName.ToFriendlyString(),
                MetadataValueType = MetadataValueType.Fixed,
                IsReadOnly = true,
                NamingId = Entity.Id
                }));
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Editable Label",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.GenericLabel,
                    Name = MetadataType.GenericLabel.ToFriendlyString(),
                    Value = "LABEL",
                    MetadataValueType = MetadataValueType.FreeLabel,
                    IsReadOnly = false,
                    NamingId = Entity.Id
                }));
        }

        /// <summary>
        /// Recomputes the template strings and updates FriendlyStringValue on the template items
        /// that reference the changed metadata by Id. This walks the strings and
        /// TemplateElementViewModels in parallel, so both must still be in the order
        /// CreateTemplateItemViewModels built. The palette loop then updates the first matching
        /// item and stops, since the palette holds one item per key-value metadata.
        /// </summary>
        private void RefreshMetadataValueInTemplateAndNamingElements(KeyValueMetadata entityUpdated)
        {
            // TemplateElementViewModels
            var templateCollection = Entity.GetTemplateCollection();
            for (int i = 0; i < templateCollection.Count; i++)
            {
                if (TemplateElementViewModels[i].MetadataElement.KeyValueMetadata != null && TemplateElementViewModels[i].MetadataElement.KeyValueMetadata.Id == entityUpdated.Id)
                {
                    TemplateElementViewModels[i].FriendlyStringValue = templateCollection[i];
                }
            }
            // KeyValueMetadataNamingElementViewModels
            foreach (var namingElementViewModel in KeyValueMetadataNamingElementViewModels)
            {
                if (namingElementViewModel.NamingElement.KeyValueMetadata != null && namingElementViewModel.NamingElement.KeyValueMetadata.Id == entityUpdated.Id)
                {
                    namingElementViewModel.Value = entityUpdated.Value;
                    break;
                }
            }
        }

        /// <summary>
        /// No values change here. Raising BackgroundColor makes matching template and palette items
        /// re-read their colour.
        /// </summary>
        private void RefreshMetadataBackgroundColorInTemplateAndNamingElements(KeyValueMetadata entityUpdated)
        {
            // TemplateElementViewModels
            foreach (var templateElementViewModel in TemplateElementViewModels)
            {
                if (templateElementViewModel.MetadataElement.KeyValueMetadata != null && templateElementViewModel.MetadataElement.KeyValueMetadata.Id == entityUpdated.Id)
                {
                    templateElementViewModel.NotifyOfPropertyChange("BackgroundColor");
                }
            }
            // KeyValueMetadataNamingElementViewModels
            foreach (var namingElementViewModel in KeyValueMetadataNamingElementViewModels)
            {
                if (namingElementViewModel.NamingElement.KeyValueMetadata != null && namingElementViewModel.NamingElement.KeyValueMetadata.Id == entityUpdated.Id)
                {
                    namingElementViewModel.NotifyOfPropertyChange("BackgroundColor");
                    break;
                }
            }
        }

        /// <summary>
        /// Inserts the new element, then compacts the indexes, which persists the entity, and
        /// rebuilds the template view models.
        /// </summary>
        private void NamingElementDropped(IDropInfo dropInfo, IHaveNamingElement haveMetadataElement)
        {
            AddDroppedElementToMetadataElements(dropInfo, haveMetadataElement);
            ReorderMetadataElementsIndexes();
            CreateTemplateItemViewModels();
        }

        /// <summary>
        /// An InsertIndex at or past the end appends with index Count. Otherwise the new element
        /// gets InsertIndex and is inserted at that list position; this needs MetadataElements to
        /// be a List. For example, with e0(0) e1(1) e2(2) and a drop at 1, the list is e0, new(1),
        /// e1(1), e2. The stable sort in ReorderMetadataElementsIndexes then keeps the new element
        /// before e1, giving 0,1,2,3.
        /// </summary>
        private void AddDroppedElementToMetadataElements(IDropInfo dropInfo,
            IHaveNamingElement haveMetadataElement)
        {
            TMetadataElement metadataElement;
            if (dropInfo.InsertIndex >= Entity.MetadataElements.Count)
            {
                 metadataElement = CreateMetadataElement(Entity.MetadataElements.Count, haveMetadataElement);
                Entity.MetadataElements.Add(metadataElement);
            }
            else
            {
                metadataElement = CreateMetadataElement(dropInfo.InsertIndex, haveMetadataElement);
                ((List<TMetadataElement>) Entity.MetadataElements).Insert(dropInfo.InsertIndex, metadataElement);
            }
        }

        /// <summary>
        /// With disposing false, only the flag is set; unsubscribing happens only on the managed
        /// path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (_disposed)
                return;
            // If disposing equals true, dispose all managed resources.
            if (disposing)
            {
                EventAggregator.Unsubscribe(this);   
            }
            _disposed = true;
        }
    }
}
