/*
 * Backs the main window: it shows either the channel manager or the controller settings, hosts the
 * notifications popup, and lists the groups read from the group repository. Most channel
 * properties and commands are forwarded to the channel manager view model. That view model's
 * PropertyChanged events are relayed back under the same names so bindings on this view model
 * refresh. Notification values are read live from NotificationManager.Instance on each get, so the
 * handlers here only raise change notifications. Group update or delete events rebuild the group
 * list, and view switches publish ChannelManagerIsActiveEvent or SettingsIsActiveEvent through the
 * shared event aggregator.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;
using MessageBox = System.Windows.MessageBox;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Subscribes to the aggregator for notification changes, server settings requests, and group
    /// updates and deletions; each handler finishes synchronously and returns a completed task.
    /// </summary>
    public class MainChannelViewModel : Conductor<IScreen>.Collection.OneActive,
        IMainChannelViewModel, IHandle<NotificationsChangedEvent>, IHandle<GoToServerSettingsEvent>,
        IHandle<EntityUpdatedEvent<Group>>, IHandle<EntityDeletedEvent<Group>>
    {
        private readonly IEventAggregator _eventAggregator;
        private IChannelManagerViewModel _channelManagerViewModel;
        private IControllerSettingsViewModel _controllerSettingsViewModel;
        private bool _isNotificationsPanelActive;
        private bool _isChannelManagerActive = true;
        /// <summary>
        /// Stamped by the IsNotificationsPanelActive setter on every real change, opening or
        /// closing; ViewNotifications reads it to ignore calls that come too soon after.
        /// </summary>
        private DateTime _lastNotificationsPanelChange;
        private Services.Repository.Interfaces.IGroupRepository _groupRepository;
        public BindableCollection<Group> _groupCollection { get; private set; }
        /// <summary>
        /// Only feeds the running number in the TestNotifications messages, so each batch can be
        /// told apart.
        /// </summary>
        int _notificationCounter;
        private NotificationsViewModel _notificationsViewModel;

        public MainChannelViewModel(IChannelManagerViewModel channelManagerViewModel,
            IControllerSettingsViewModel controllerSettingsViewModel, IEventAggregator eventAggregator,
            Services.Repository.Interfaces.IGroupRepository groupRepository)
        {
            // Subscribing here lets the event handlers run for this instance's whole lifetime.
            _eventAggregator = eventAggregator;
            _eventAggregator.Subscribe(this);
            ChannelManagerViewModel = channelManagerViewModel;
            // Hooked before any binding reads the forwarded properties, so changes made inside the
            // channel manager reach this view model's bindings.
            ChannelManagerViewModel.PropertyChanged += OnChannelManagerViewModelPropertyChanged;
            ControllerSettingsViewModel = controllerSettingsViewModel;
            // The repository has to be assigned before CreateGroupCollection, which reads from it.
            _groupRepository = groupRepository;
            CreateGroupCollection();
            _notificationsViewModel = new NotificationsViewModel(eventAggregator);
        }

        public string Version { get { return AppBootstrapper.ControllerVersionLabel; } }

        public bool IsNotificationsPanelActive
        {
            get { return _isNotificationsPanelActive; }
            set
            {
                // Equal values return early, so the timestamp is not reset and no redundant
                // notification is raised.
                if (value == _isNotificationsPanelActive) return;
                _isNotificationsPanelActive = value;
                _lastNotificationsPanelChange = DateTime.Now;
                NotifyOfPropertyChange(() => IsNotificationsPanelActive);
            }
        }

        public bool IsChannelManagerActive
        {
            get { return _isChannelManagerActive; }
            set
            {
                if (value == _isChannelManagerActive) return;
                _isChannelManagerActive = value;
                NotifyOfPropertyChange(() => IsChannelManagerActive);
            }
        }

        public string FilesBeingWrittenString
        {
            get
            {
                // With 3 files this gives "Files being written: 3"; with 0 it gives an empty
                // string, so the status text disappears.
                if (FilesBeingWritten > 0)
                {
                    return "Files being written: " + FilesBeingWritten.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// The count lives in the channel manager; the setter writes through to it and raises the
        /// notification under this view model's name.
        /// </summary>
        public uint FilesBeingWritten
        {
            get { return ChannelManagerViewModel.FilesBeingWritten; }
            set
            {
                // Equal values return early so no redundant notification is raised; the same guard
                // is used by the other pass-through setters.
                if (value == ChannelManagerViewModel.FilesBeingWritten) return;
                ChannelManagerViewModel.FilesBeingWritten = value;
                NotifyOfPropertyChange(() => FilesBeingWritten);
            }
        }

        public bool AreAllChannelsSelected
        {
            get { return ChannelManagerViewModel.AreAllChannelsSelected; }
            set
            {
                if (value == ChannelManagerViewModel.AreAllChannelsSelected) return;
                ChannelManagerViewModel.AreAllChannelsSelected = value;
                NotifyOfPropertyChange(() => AreAllChannelsSelected);
            }
        }

        /// <summary>
        /// Exposes the instance that CreateGroupCollection last built; the group handlers raise
        /// this name because they swap in a new instance.
        /// </summary>
        public BindableCollection<Group> GroupCollection { get { return _groupCollection; } }

        public bool IsChannelSorterOpen
        {
            get { return ChannelManagerViewModel.IsChannelSorterOpen; }
            set
            {
                if (value == ChannelManagerViewModel.IsChannelSorterOpen) return;
                ChannelManagerViewModel.IsChannelSorterOpen = value;
                NotifyOfPropertyChange(() => IsChannelSorterOpen);
            }
        }

        public bool IsMinimizedViewActive
        {
            get { return ChannelManagerViewModel.IsMinimizedViewActive; }
            set
            {
                if (value == ChannelManagerViewModel.IsMinimizedViewActive) return;
                ChannelManagerViewModel.IsMinimizedViewActive = value;
                NotifyOfPropertyChange(() => IsMinimizedViewActive);
            }
        }

        public double NotificationsPopupHeight
        {
            get
            {
                // The popup is 80% of the window height, capped at 700: a 1080-high window gives
                // 864, which becomes 700, while an 800-high window gives 640.
                double desiredHeight = AppBootstrapper.GetApplicationWindow().ActualHeight * 0.8;

                return desiredHeight > 700 ? (double)700 : desiredHeight;
            }
        }

        public double NotificationsPopupWidth
        {
            // Half the current window width, e.g. 960 for a 1920-wide window; it is recomputed on
            // each read and refreshed by ViewNotifications.
            get { return AppBootstrapper.GetApplicationWindow().ActualWidth * 0.5; }
        }

        public string NotificationCount { get { return NotificationManager.Instance.NotificationsNotViewedCount().ToString(); } }

        public bool CanExpandSelectedChannels { get { return ChannelManagerViewModel.CanExpandSelectedChannels; } }

        public bool CanCollapseSelectedChannels { get { return ChannelManagerViewModel.CanCollapseSelectedChannels; } }

        public NotificationsViewModel NotificationsViewModel
        {
            get { return _notificationsViewModel; }
            set
            {
                if (Equals(value, _notificationsViewModel)) return;
                _notificationsViewModel = value;
                NotifyOfPropertyChange(() => NotificationsViewModel);
            }
        }

        public IChannelManagerViewModel ChannelManagerViewModel
        {
            get { return _channelManagerViewModel; }
            set
            {
                if (Equals(value, _channelManagerViewModel)) return;
                _channelManagerViewModel = value;
                NotifyOfPropertyChange(() => ChannelManagerViewModel);
            }
        }

        public IControllerSettingsViewModel ControllerSettingsViewModel
        {
            get { return _controllerSettingsViewModel; }
            set
            {
                if (Equals(value, _controllerSettingsViewModel)) return;
                _controllerSettingsViewModel = value;
                NotifyOfPropertyChange(() => ControllerSettingsViewModel);
            }
        }

        /// <summary>
        /// True when the manager holds any notification at all, read or unread.
        /// </summary>
        public bool AreNotificationsActive { get { return NotificationManager.Instance.NotificationsCount() > 0; } }

        public bool HasUnreadNotifications { get { return NotificationManager.Instance.NotificationsNotViewedCount() > 0; } }

        public SolidColorBrush NotificationIconBackgroundColor
        {
            get { return GetBackgroundColor(); }
        }

        public SolidColorBrush NotificationCountTextColor
        {
            get { return GetCounterColor(); }
        }

        public Task HandleAsync(GoToServerSettingsEvent message, CancellationToken cancellationToken)
        {
            // This sets the flag directly instead of calling SwitchView, so it lands on settings
            // even when settings is already showing.
            IsChannelManagerActive = false;
            _eventAggregator.PublishOnUIThreadAsync(new SettingsIsActiveEvent());
            ControllerSettingsViewModel.GoToServerSettings(message.Channel.Server);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<Group> message, CancellationToken cancellationToken)
        {
            // CreateGroupCollection builds a new collection object, so bindings must be told
            // GroupCollection changed or they would keep the old list.
            this.CreateGroupCollection();
            NotifyOfPropertyChange(() => GroupCollection);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Group> message, CancellationToken cancellationToken)
        {
            this.CreateGroupCollection();
            NotifyOfPropertyChange(() => GroupCollection);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every notification-derived property is computed on read, so each is re-announced here;
        /// the popup's list is refreshed as well.
        /// </summary>
        public Task HandleAsync(NotificationsChangedEvent message, CancellationToken cancellationToken)
        {
            NotifyOfPropertyChange(() => AreNotificationsActive);
            _notificationsViewModel.RefreshNotifications();
            NotifyOfPropertyChange(() => NotificationCount);
            NotifyOfPropertyChange(() => NotificationIconBackgroundColor);
            NotifyOfPropertyChange(() => NotificationCountTextColor);
            NotifyOfPropertyChange(() => HasUnreadNotifications);
            return Task.CompletedTask;
        }

        public void ViewNotifications()
        {
            // Calls within 200 ms of the panel's last open or close are ignored. If the panel
            // changed at time t, a call at t+150 ms returns with nothing done, while a call at
            // t+250 ms goes ahead.
            if ((DateTime.Now - _lastNotificationsPanelChange).TotalMilliseconds < 200)
            {
                return;
            }
            if (!IsNotificationsPanelActive) 
            {
                IsNotificationsPanelActive = true;
            }
            _notificationsViewModel.RefreshNotifications();
            // Marking everything as viewed drops the unread count to zero, which the notifications
            // below show on the counter and the icon colours.
            NotificationManager.Instance.MarkAsViewed();
            NotifyOfPropertyChange(() => NotificationsPopupWidth);
            NotifyOfPropertyChange(() => NotificationsPopupHeight);
            NotifyOfPropertyChange(() => NotificationCount);
            NotifyOfPropertyChange(() => NotificationIconBackgroundColor);
            NotifyOfPropertyChange(() => NotificationCountTextColor);
            NotifyOfPropertyChange(() => HasUnreadNotifications);
        }



        public void TestNotifications()
        {
            // The counter goes up first, so the first batch is numbered 1; the four calls add one
            // warning, one error, one success and one info notification.
            _notificationCounter++;
            NotificationManager.Instance.ShowWarningNotification("Testing Clip Warning #" + _notificationCounter.ToString(),
                NotificationSource.Clip, "CHANNEL A", "");
            NotificationManager.Instance.ShowErrorNotification(
                "Testing Storage Error #" + _notificationCounter.ToString(), NotificationSource.Storage, "");
            NotificationManager.Instance.ShowSuccessNotification("Testing Clip Success #" + _notificationCounter.ToString(),
                NotificationSource.Clip, "CHANNEL B");
            NotificationManager.Instance.ShowInfoNotification(
                "I need a longer message to make sure this is handled correctly, ok? So I'll keep going until I'm sure it overflows on a 1920x1080 window #" +
                    _notificationCounter.ToString(),
                NotificationSource.System, "Unknown");
        }

        public void SwitchToStorageStatus()
        {
            // When the channel manager is showing, SwitchView flips to settings and makes the menu
            // visible, so the menu must be hidden after it, as the following lines do, before the
            // storage status page is selected.
            if (IsChannelManagerActive)
            {
                SwitchView();
            }
            ((ControllerSettingsViewModel)_controllerSettingsViewModel).IsMenuVisible = false;
            ((ControllerSettingsViewModel)_controllerSettingsViewModel).SelectedSetting = ((ControllerSettingsViewModel)_controllerSettingsViewModel).StorageStatusSettingsViewModel;
        }

        /// <summary>
        /// The menu is made visible on every toggle; SwitchToStorageStatus hides it again
        /// afterwards.
        /// </summary>
        public void SwitchView()
        {
            ((ControllerSettingsViewModel)_controllerSettingsViewModel).IsMenuVisible = true;
            // The flag is flipped before publishing, so the event matches the view now on screen.
            IsChannelManagerActive = !IsChannelManagerActive;
            if (IsChannelManagerActive)
            {
                _eventAggregator.PublishOnUIThreadAsync(new ChannelManagerIsActiveEvent());
            }
            else
            {
                _eventAggregator.PublishOnUIThreadAsync(new SettingsIsActiveEvent());
            }
        }

        public void ShowHelpFile()
        {
            // The help file is given as a relative path, so Process.Start resolves it against the
            // current working directory.
            Process.Start("mres.chm");
        }

        public void OrderChannelsByServer()
        {
            ChannelManagerViewModel.OrderChannelsByServer();
        }

        public void OrderChannelsByColor()
        {
            ChannelManagerViewModel.OrderChannelsByColor();
        }

        public void OrderChannelsByName()
        {
            ChannelManagerViewModel.OrderChannelsByName();
        }

        public void SwitchBetweenChannelViews()
        {
            ChannelManagerViewModel.SwitchBetweenChannelViews();
            // The channel manager may change this value without this view model's setter, so it is
            // raised here directly.
            NotifyOfPropertyChange(()=>IsMinimizedViewActive);
        }

        public void ExpandSelectedChannels()
        {
            ChannelManagerViewModel.ExpandSelectedChannels();
        }

        public void CollapseSelectedChannels()
        {
            ChannelManagerViewModel.CollapseSelectedChannels();
        }

        public void GroupClick(Group group)
        {
            // Selecting a group selects all of its channels in the channel manager.
            ChannelManagerViewModel.SelectChannels(group.Channels);
        }

        private void OnChannelManagerViewModelPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Each child property name is re-raised under the matching name on this view model;
            // names not listed are ignored. FilesBeingWritten also raises FilesBeingWrittenString,
            // which is derived from it.
            switch (propertyChangedEventArgs.PropertyName)
            {
                case "AreAllChannelsSelected":
                    NotifyOfPropertyChange(() => AreAllChannelsSelected);
                    break;
                case "IsChannelSorterOpen":
                    NotifyOfPropertyChange(() => IsChannelSorterOpen);
                    break;
                case "IsMinimizedViewActive":
                    NotifyOfPropertyChange(() => IsMinimizedViewActive);
                    break;
                case "CanExpandSelectedChannels":
                    NotifyOfPropertyChange(() => CanExpandSelectedChannels);
                    break;
                case "CanCollapseSelectedChannels":
                    NotifyOfPropertyChange(() => CanCollapseSelectedChannels);
                    break;
                case "FilesBeingWritten":
                    NotifyOfPropertyChange(() => FilesBeingWritten);
                    NotifyOfPropertyChange(() => FilesBeingWrittenString);
                    break;
            }
        }

        private void CreateGroupCollection()
        {
            // A new collection is built each time instead of clearing the old one, which is why
            // callers after construction raise GroupCollection.
            _groupCollection = new BindableCollection<Group>();

            // The groups are added in the order GetEntities returns them.
            foreach (var group in _groupRepository.GetEntities())
            {
                _groupCollection.Add(group);
            }
        }

        private SolidColorBrush GetCounterColor()
        {
            // Both branches give a white brush, so the count text is white whether or not there
            // are unread notifications.
            if (!HasUnreadNotifications)
            {
                return new SolidColorBrush(System.Windows.Media.Colors.White);
            }
            return new SolidColorBrush(System.Windows.Media.Colors.White);

        }

        private SolidColorBrush GetBackgroundColor()
        {
            // The icon is black when nothing is unread; otherwise its colour follows the most
            // severe notification type.
            if (!HasUnreadNotifications)
            {
                return new SolidColorBrush(System.Windows.Media.Colors.Black);
            }

            NotificationType highestNotificationType = NotificationManager.Instance.HighestNotificationType();
            // Error gives red and Warning gives orange; any other type, such as info or success,
            // gives blue.
            switch (highestNotificationType)
            {
                case NotificationType.Error:
                    return new SolidColorBrush(System.Windows.Media.Colors.Red);
                case NotificationType.Warning:
                    return new SolidColorBrush(System.Windows.Media.Colors.Orange);
                default:
                    return new SolidColorBrush(System.Windows.Media.Colors.Blue);
            }
        }

    }
}
