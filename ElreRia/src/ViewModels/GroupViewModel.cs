/*
 * Keeps a group's channels split into two lists, the channels in the group and all other channels
 * from the channel repository, each mirrored by a list of TemplateChannelViewModel wrappers.
 * CreateChannelCollections builds both splits from the repository, and channel or server events
 * from the event aggregator trigger it again. AddChannel and RemoveChannel move one channel
 * between the splits and re-sort by Index. SaveChannels then copies the selected list back into
 * Entity.Channels and persists the group. Background colour and channel-list edits also write
 * through to the database.
 */
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace ElreRia.ViewModels
{
    public class GroupViewModel : NamedEntityViewModel<Group>, IGroupViewModel, IHandle<DeleteChannelElementEvent>, IHandle<EntityDeletedEvent<Channel>>, IHandle<EntityAddedEvent<Channel>>, IHandle<EntityUpdatedEvent<Channel>>, IHandle<EntityUpdatedEvent<Server>>
    {
        #region Contructor & destructor

        /// <summary>
        /// ChannelRepository and the four collections must be assigned before
        /// CreateChannelCollections runs, because that method clears the collections and reads the
        /// repository.
        /// </summary>
        public GroupViewModel(
            IEventAggregator eventAggregator,
            Group entity,
            IRepository<Group> repository,
            IChannelRepository channelRepository)
            : base(eventAggregator, entity, repository, "Group")
        {
            ChannelRepository = channelRepository;

            ChannelCollection = new BindableCollection<IChannel>();
            TemplateChannelViewModels = new BindableCollection<TemplateChannelViewModel>();
            UnselectedChannelCollection = new BindableCollection<IChannel>();
            UnselectedTemplateChannelViewModels = new BindableCollection<TemplateChannelViewModel>();

            AvailableBackgroundColors = ColorUtils.GetAvailableChannelBackgroundColors();

            CreateChannelCollections();

            // Name validation runs once here so HasNameError, and with it
            // HasEntityViewModelErrors, reflects the stored name before any edit happens.
            ValidateInput("Name");
        }

        public override void Dispose()
        {
        }

        #endregion Contructor & destructor

        #region Overrides

        public override void UpdateEntityOnDatabase()
        {
            base.UpdateEntityOnDatabase();
        }

        #endregion Overrides

        #region Properties

        public IChannelRepository ChannelRepository { get; private set; }

        /// <summary>
        /// The colour is stored on the entity as the string from Color.ToString(), which is the WPF
        /// "#AARRGGBB" form. The setter compares that string with the stored one and returns early
        /// on a match, so setting an unchanged colour raises no notification and causes no database
        /// write.
        /// </summary>
        public Color BackgroundColor
        {
            get { return ColorUtils.ConvertHexStringToColor(Entity.BackgroundColor); }
            set
            {
                if (value.ToString().Equals(Entity.BackgroundColor))
                {
                    return;
                }
                Entity.BackgroundColor = value.ToString();
                NotifyOfPropertyChange(() => BackgroundColor);
                UpdateEntityOnDatabase();
            }
        }

        public ObservableCollection<IChannel> ChannelCollection { get; private set; }

        public ObservableCollection<TemplateChannelViewModel> TemplateChannelViewModels { get; private set; }

        [IgnoreCanDystroyCheck]
        [IgnoreWhenDirty]
        public ObservableCollection<IChannel> UnselectedChannelCollection { get; private set; }

        [IgnoreCanDystroyCheck]
        [IgnoreWhenDirty]
        public ObservableCollection<TemplateChannelViewModel> UnselectedTemplateChannelViewModels { get; private set; }

        [IgnoreCanDystroyCheck]
        [IgnoreWhenDirty]
        public ObservableCollection<ColorItem> AvailableBackgroundColors { get; set; }

        public ICollection<Channel> Channels
        {
            get { return Entity.Channels; }
            set
            {
                // This is a reference comparison, so assigning a different collection with the
                // same channels still notifies and persists.
                if (value == Entity.Channels)
                {
                    return;
                }
                Entity.Channels = value;
                NotifyOfPropertyChange(() => Channels);
                UpdateEntityOnDatabase();
            }
        }

        #endregion Properties

        #region Handlers

        /// <summary>
        /// Matches by Id against the group's own channels, so a deleted channel that is not in this
        /// group changes nothing. Otherwise RemoveChannel saves the shortened list, and the rebuild
        /// then re-partitions against the repository.
        /// </summary>
        public Task HandleAsync(DeleteChannelElementEvent message, CancellationToken cancellationToken)
        {
            var channel = Entity.Channels.FirstOrDefault(x => x.Id == message.ChannelElement.Id);
            if (channel == null)
            {
                return Task.CompletedTask;
            }
            RemoveChannel(channel);
            CreateChannelCollections();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every channel add, update or delete, and every server update, rebuilds both splits from
        /// the repository instead of patching them, so membership and wrapper state come from
        /// current data.
        /// </summary>
        public Task HandleAsync(EntityUpdatedEvent<Channel> message, CancellationToken cancellationToken)
        {
            CreateChannelCollections();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityAddedEvent<Channel> message, CancellationToken cancellationToken)
        {
            CreateChannelCollections();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Channel> message, CancellationToken cancellationToken)
        {
            CreateChannelCollections();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<Server> message, CancellationToken cancellationToken)
        {
            CreateChannelCollections();
            return Task.CompletedTask;
        }

        #endregion Handlers

        #region Methods

        /// <summary>
        /// Only the name is validated, so a name error is the only thing that makes this view model
        /// report errors.
        /// </summary>
        protected override bool HasEntityViewModelErrors()
        {
            return HasNameError;
        }

        /// <summary>
        /// Only the "Name" column is checked. For any other column the method returns an empty
        /// message and leaves HasNameError as it was.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            string errorMessage = string.Empty;

            if (columnName == "Name")
            {
                HasNameError = GetNameError(ref errorMessage);
            }

            return errorMessage;
        }

        /// <summary>
        /// Moves the channel from the unselected side to the selected side, then re-sorts both
        /// sides and persists, so Entity.Channels matches ChannelCollection afterwards.
        /// </summary>
        public void AddChannel(IChannel channel)
        {
            UnselectedChannelCollection.Remove(channel);
            UnselectedTemplateChannelViewModels.Remove(new TemplateChannelViewModel(EventAggregator, channel));

            ChannelCollection.Add(channel);
            TemplateChannelViewModels.Add(new TemplateChannelViewModel(EventAggregator, channel));

            SortByChannelIndex();
            SaveChannels();
        }

        /// <summary>
        /// The group's channel list is emptied and persisted before CanDelete is called.
        /// </summary>
        public void DeleteGroup()
        {
            RemoveAllChannels();
            CanDelete();
        }

        public void RemoveChannel(IChannel channel)
        {
            // remove from collections
            ChannelCollection.Remove(channel);
            TemplateChannelViewModels.Remove(new TemplateChannelViewModel(EventAggregator, channel));
            // add to non collections
            UnselectedChannelCollection.Add(channel);
            UnselectedTemplateChannelViewModels.Add(new TemplateChannelViewModel(EventAggregator, channel));

            SortByChannelIndex();
            SaveChannels();
        }

        /// <summary>
        /// Saving with an empty ChannelCollection persists an empty channel list. The rebuild then
        /// puts every repository channel on the unselected side.
        /// </summary>
        public void RemoveAllChannels()
        {
            ChannelCollection.Clear();
            TemplateChannelViewModels.Clear();
            SaveChannels();
            CreateChannelCollections();
        }

        /// <summary>
        /// Rewrites Entity.Channels from ChannelCollection, so the displayed selection decides what
        /// is stored. Each item must be a Channel instance, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void SaveChannels()
        {
            Entity.Channels.Clear();
            foreach (var channel in ChannelCollection)
            {
                Entity.Channels.Add((Channel)channel);
            }
            UpdateEntityOnDatabase();
        }

        /// <summary>
        /// Each of the four collections is ordered by the channel's Index, so the wrapper lists
        /// line up with their channel lists.
        /// </summary>
        private void SortByChannelIndex()
        {
            CollectionUtils.Sort(TemplateChannelViewModels, i => i.ChannelElement.Index);
            CollectionUtils.Sort(UnselectedTemplateChannelViewModels, i => i.ChannelElement.Index);
            CollectionUtils.Sort(ChannelCollection, i => i.Index);
            CollectionUtils.Sort(UnselectedChannelCollection, i => i.Index);
        }

        private void CreateChannelCollections()
        {
            ChannelCollection.Clear();
            UnselectedChannelCollection.Clear();
            TemplateChannelViewModels.Clear();
            UnselectedTemplateChannelViewModels.Clear();

            // A null channel list becomes an empty list, so the Contains checks below and later
            // saves have a collection to work on.
            if (Entity.Channels == null)
            {
                Entity.Channels = new List<Channel>();
            }

            // Membership is decided by Contains on the group's list, so it uses Channel equality.
            // For example, if the repository holds A (Index 2), B (Index 1) and C (Index 3) and
            // the group holds A and C, the selected side becomes A, C and the unselected side
            // becomes B.
            foreach (var channel in ChannelRepository.GetEntities())
            {
                if (Entity.Channels.Contains(channel))
                {
                    ChannelCollection.Add(channel);
                    TemplateChannelViewModels.Add(new TemplateChannelViewModel(EventAggregator, channel));
                }
                else
                {
                    UnselectedChannelCollection.Add(channel);
                    UnselectedTemplateChannelViewModels.Add(new TemplateChannelViewModel(EventAggregator, channel));
                }
            }

            SortByChannelIndex();
        }

        #endregion Methods
    }
}
