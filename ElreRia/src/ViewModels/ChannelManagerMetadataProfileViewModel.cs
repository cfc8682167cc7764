/*
 * Keeps a bindable list of entry view models for the key/value metadata that the metadata profile
 * repository returns, leaving out read-only entries, and keeps that list in step with repository
 * events from the event aggregator. The constructor subscribes to the aggregator and then builds
 * the list once. Added and deleted entries change the list in place, while profile updates and
 * IsReadOnly changes rebuild it. Value and BackgroundColor changes only refresh the matching entry
 * view model. IsVisible is raised after each list change so the view can hide an empty list.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class ChannelManagerMetadataProfileViewModel : Screen, IChannelManagerMetadataProfileViewModel,
        IHandle<EntityUpdatedEvent<MetadataProfile>>,
        IHandle<EntityAddedEvent<KeyValueMetadata>>,
        IHandle<EntityPropertyChanged<KeyValueMetadata>>,
        IHandle<EntityDeletedEvent<KeyValueMetadata>>  
    {
        public IEventAggregator EventAggregator { get; set; }
        public IMetadataProfileRepository MetadataProfileRepository { get; private set; }
        public IChannelCounterRepository ChannelCounterRepository { get; set; }

        /// <summary>
        /// Fixed for the life of this instance; it picks the Title and is passed to every entry
        /// view model.
        /// </summary>
        public bool IsEditable { get; }

        public string Title => IsEditable ? "Metadata Profile" : "Preview Metadata Profile on Main UI";

        public ChannelManagerMetadataProfileViewModel(IEventAggregator eventAggregator, IMetadataProfileRepository metadataProfileRepository, IChannelCounterRepository channelCounterRepository, bool isEditable)
        {
            EventAggregator = eventAggregator;
            EventAggregator.Subscribe(this);
            MetadataProfileRepository = metadataProfileRepository;
            ChannelCounterRepository = channelCounterRepository;
            IsEditable = isEditable;

            // The collection must exist before CreateKeyValueMetadataCollection runs, since that
            // method clears and then fills it.
            KeyValueMetadataCollection = new BindableCollection<IChannelManagerKeyValueMetadataViewModel>();
            CreateKeyValueMetadataCollection();
        }

        public bool IsVisible => KeyValueMetadataCollection.Any();

        public BindableCollection<IChannelManagerKeyValueMetadataViewModel> KeyValueMetadataCollection { get; set; }

        public Task HandleAsync(EntityAddedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            // Read-only entries are never listed, matching the filter used when the whole list is
            // rebuilt.
            if (message.Entity.IsReadOnly)
                return Task.CompletedTask;

            KeyValueMetadataCollection.Add(CreateChannelManagerKeyValueMetadataViewModel(message.Entity));
            NotifyOfPropertyChange(() => IsVisible);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            // Entries are matched here with == on the entity object, while
            // RefreshMetadataPropertyInBindableCollection compares Id values.
            KeyValueMetadataCollection.Remove(x => x.KeyValueMetadata == message.Entity);
            NotifyOfPropertyChange(() => IsVisible);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityPropertyChanged<KeyValueMetadata> message, CancellationToken cancellationToken)
        {
            // The work is queued on the UI thread, so this handler returns before the change is
            // applied. An IsReadOnly change rebuilds the whole list because that flag decides
            // whether an entry is listed at all. Any other property name is ignored.
            Execute.BeginOnUIThread(() =>
            {
                if (message.PropertyName == "BackgroundColor")
                    RefreshMetadataPropertyInBindableCollection(message.Entity, "BackgroundColor");
                else if (message.PropertyName == "Value")
                    RefreshMetadataPropertyInBindableCollection(message.Entity, "Value");
                else if (message.PropertyName == "IsReadOnly")
                    CreateKeyValueMetadataCollection();
            });
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<MetadataProfile> message, CancellationToken cancellationToken)
        {
            Execute.BeginOnUIThread(CreateKeyValueMetadataCollection);
            return Task.CompletedTask;
        }

        private void RefreshMetadataPropertyInBindableCollection(KeyValueMetadata entity, string propertyName)
        {
            foreach (var channelManagerKeyValueMetadataViewModel in KeyValueMetadataCollection)
            {
                // Only the first entry view model with a matching Id is notified, because the loop
                // stops there.
                if (channelManagerKeyValueMetadataViewModel.KeyValueMetadata.Id == entity.Id)
                {
                    channelManagerKeyValueMetadataViewModel.NotifyOfPropertyChange(propertyName);
                    break;
                }
            }
        }

        private void CreateKeyValueMetadataCollection()
        {
            // Clearing first means a rebuild holds only the repository's current non-read-only
            // entries, in the repository's order, each wrapped in a new view model.
            KeyValueMetadataCollection.Clear();
            foreach (var keyValueMetadata in MetadataProfileRepository.GetKeyValueMetadataEntities())
            {
                if (keyValueMetadata.IsReadOnly)
                    continue;

                KeyValueMetadataCollection.Add(CreateChannelManagerKeyValueMetadataViewModel(keyValueMetadata));
            }

            NotifyOfPropertyChange(() => IsVisible);
        }

        private ChannelManagerKeyValueMetadataViewModel CreateChannelManagerKeyValueMetadataViewModel(KeyValueMetadata keyValueMetadata)
        {
            return new ChannelManagerKeyValueMetadataViewModel(MetadataProfileRepository, ChannelCounterRepository, keyValueMetadata, IsEditable);
        }
    }
}
