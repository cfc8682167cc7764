/*
 * Shows notifications from the shared manager in three paged lists, sorted by source into clip,
 * storage and system. RefreshNotifications rebuilds the three full lists from the manager and then
 * calls RefreshNotificationPage, which copies the current page's slice of each full list into its
 * Page collection. Each source has its own 1-based page number. The page setters clamp values
 * below 1, store the new page, and re-slice only that source. The slicing step can set a page
 * number again when the page is out of range, so setter and refresh call each other. The view
 * model subscribes to the event aggregator, but change events only refresh the
 * active-notifications flag.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using System.Collections.ObjectModel;
using ElreRia.Events;

namespace ElreRia.ViewModels
{
    public class NotificationsViewModel : Conductor<IScreen>.Collection.OneActive, IHandle<ElreRia.Events.NotificationsChangedEvent>
    {
        #region Attributes 
        // Fields
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Page size shared by all three sources; a page count is ceil(count / 6), e.g. 13 items
        /// give 3 pages, with 1 item on the last.
        /// </summary>
        private int _elementsPerPage = 6;

        /// <summary>
        /// Page numbers start at 1; the setters lift anything below 1 to 1.
        /// </summary>
        private int _notificationClipPage = 1;

        private int _notificationSystemPage = 1;

        private int _notificationStoragePage = 1;
        #endregion

        #region Properties

        /// <summary>
        /// Full clip list rebuilt by RefreshNotifications; NotificationClipItemPageCollection holds
        /// only the slice for NotificationClipPage. The storage and system pairs below follow the
        /// same pattern.
        /// </summary>
        public BindableCollection<NotificationItemViewModel> NotificationClipItemCollection { get; private set; }

        public BindableCollection<NotificationItemViewModel> NotificationClipItemPageCollection { get; private set; }

        public BindableCollection<NotificationItemViewModel> NotificationStorageItemCollection { get; private set; }

        public BindableCollection<NotificationItemViewModel> NotificationStorageItemPageCollection { get; private set; }

        public BindableCollection<NotificationItemViewModel> NotificationSystemItemCollection { get; private set; }

        public BindableCollection<NotificationItemViewModel> NotificationSystemItemPageCollection { get; private set; }

        public int NotificationClipPage
        {
            get
            {
                return _notificationClipPage;
            }
            set
            {
                // Clamping before the equality check makes ClipPreviousPage on page 1 a no-op: 0
                // becomes 1, which equals the current page.
                if (value < 1)
                {
                    value = 1;
                }
                if (value == _notificationClipPage)
                    return;
                _notificationClipPage = value;
                // Re-slices only the clip list. If the new page is past the end,
                // RefreshNotificationPage sets this property again with the last page, re-entering
                // this setter before the notifications below run.
                this.RefreshNotificationPage(NotificationSource.Clip);
                this.NotifyOfPropertyChange(() => this.NotificationClipPage);
                this.NotifyOfPropertyChange(() => this.NotificationClipItemPageCollection);
            }
        }

        public int NotificationStoragePage
        {
            get
            {
                return _notificationStoragePage;
            }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                if (value == _notificationStoragePage)
                    return;
                _notificationStoragePage = value;
                this.RefreshNotificationPage(NotificationSource.Storage);
                this.NotifyOfPropertyChange(() => this.NotificationStoragePage);
                this.NotifyOfPropertyChange(() => this.NotificationStorageItemPageCollection);
            }
        }

        public int NotificationSystemPage
        {
            get
            {
                return _notificationSystemPage;
            }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                if (value == _notificationSystemPage)
                    return;
                _notificationSystemPage = value;
                this.RefreshNotificationPage(NotificationSource.System);
                this.NotifyOfPropertyChange(() => this.NotificationSystemPage);
                this.NotifyOfPropertyChange(() => this.NotificationSystemItemPageCollection);
            }
        }

        public bool AreNotificationsActive
        {
            // Read from the manager on each get; HandleAsync only raises the change notification
            // so the view reads it again.
            get { return NotificationManager.Instance.NotificationsNotViewedCount() > 0; }
        }

        public string ClipPageLabel
        {
            get
            {
                // The decimal cast avoids integer division before Ceiling: 7 items give 7/6 ≈
                // 1.17, which rounds up to 2. With no items the count of 0 is lifted so the label
                // still reads " of 1".
                var pages = (int)Math.Ceiling((decimal)this.NotificationClipItemCollection.Count / this._elementsPerPage);
                if (pages == 0)
                    pages = 1;
                return " of " + pages;
            }
        }

        public string SystemPageLabel
        {
            get
            {
                var pages = (int)Math.Ceiling((decimal)this.NotificationSystemItemCollection.Count / this._elementsPerPage);
                if (pages == 0)
                    pages = 1;
                return " of " + pages;
            }
        }

        public string StoragePageLabel
        {
            get
            {
                var pages = (int)Math.Ceiling((decimal)this.NotificationStorageItemCollection.Count / this._elementsPerPage);
                if (pages == 0)
                    pages = 1;
                return " of " + pages;
            }
        }

        public bool HasSystemNotifications
        {
            get { return this.NotificationSystemItemCollection.Count > 0; }
        }

        public bool HasClipNotifications
        {
            get { return this.NotificationClipItemCollection.Count > 0; }
        }

        public bool HasStorageNotifications
        {
            get { return this.NotificationStorageItemCollection.Count > 0; }
        }

        public double MaxHeightValue
        {
            // 0.8 * 0.3 is 24% of the window's current height, e.g. 1000 high gives 240.
            get { return AppBootstrapper.GetApplicationWindow().ActualHeight * 0.8 * 0.3; }
        }
        #endregion

        public NotificationsViewModel(IEventAggregator eventAggregator)
        {
            // Set attributes
            this._eventAggregator = eventAggregator;
            // Registers this instance so HandleAsync is called for NotificationsChangedEvent.
            this._eventAggregator.Subscribe(this);
            this.NotificationStorageItemCollection = new BindableCollection<NotificationItemViewModel>();
            this.NotificationClipItemCollection = new BindableCollection<NotificationItemViewModel>();
            this.NotificationSystemItemCollection = new BindableCollection<NotificationItemViewModel>();

            this.NotificationStorageItemPageCollection = new BindableCollection<NotificationItemViewModel>();
            this.NotificationClipItemPageCollection = new BindableCollection<NotificationItemViewModel>();
            this.NotificationSystemItemPageCollection = new BindableCollection<NotificationItemViewModel>();
            // Runs after all six collections exist, because it clears and fills them.
            this.RefreshNotifications();
        }

        public Task HandleAsync(NotificationsChangedEvent message, CancellationToken cancellationToken)
        {
            // Only the active flag is refreshed; the lists are not reloaded by this event.
            this.NotifyOfPropertyChange(() => this.AreNotificationsActive);
            return Task.CompletedTask;
        }

        #region Notifications Pages

        public void ClipLastPage()
        {
            // Ceil(count / 6) is the last page; with no items it is 0, which the setter lifts to
            // page 1.
            this.NotificationClipPage = (int)Math.Ceiling((decimal)this.NotificationClipItemCollection.Count / this._elementsPerPage);
        }

        public void ClipFirstPage()
        {
            this.NotificationClipPage = 1;
        }

        public void ClipNextPage()
        {
            // Can go past the page count; the setter's refresh then pulls the page back to the
            // last one, e.g. 4 becomes 3 with 13 items.
            this.NotificationClipPage++;
        }

        public void ClipPreviousPage()
        {
            // On page 1 this asks for 0, which is clamped to 1 and ignored as unchanged.
            this.NotificationClipPage--;
        }

        public void StorageLastPage()
        {
            this.NotificationStoragePage = (int)Math.Ceiling((decimal)this.NotificationStorageItemCollection.Count / this._elementsPerPage);
        }

        public void StorageFirstPage()
        {
            this.NotificationStoragePage = 1;
        }

        public void StorageNextPage()
        {
            this.NotificationStoragePage++;
        }

        public void StoragePreviousPage()
        {
            this.NotificationStoragePage--;
        }

        public void SystemLastPage()
        {
            this.NotificationSystemPage = (int)Math.Ceiling((decimal)this.NotificationSystemItemCollection.Count / this._elementsPerPage);
        }

        public void SystemFirstPage()
        {
            this.NotificationSystemPage = 1;
        }

        public void SystemNextPage()
        {
            this.NotificationSystemPage++;
        }

        public void SystemPreviousPage()
        {
            this.NotificationSystemPage--;
        }

        #endregion

        #region Notifications
        public void DismissStorageNotifications()
        {
            NotificationManager.Instance.DismissNotifications(NotificationSource.Storage);
            // A full rebuild reloads all three lists, not only the dismissed source.
            this.RefreshNotifications();
        }

        public void DismissSystemNotifications()
        {
            NotificationManager.Instance.DismissNotifications(NotificationSource.System);
            this.RefreshNotifications();
        }

        public void DismissClipNotifications()
        {
            NotificationManager.Instance.DismissNotifications(NotificationSource.Clip);
            this.RefreshNotifications();
        }

        /// <summary>
        /// Copies each requested source's current-page slice from its full list into its Page
        /// collection, for one source or for All. It then raises change notifications for every
        /// list, page number, flag and label.
        /// </summary>
        public void RefreshNotificationPage(NotificationSource source)
        {
            int currentElemCount;
            int maxPages;

            if (source == NotificationSource.All || source == NotificationSource.Clip)
            {
                // Index of the first item on the page, e.g. page 3 with 6 per page starts at 12.
                currentElemCount = this._elementsPerPage * (this.NotificationClipPage - 1);
                this.NotificationClipItemPageCollection.Clear();

                maxPages = (int)Math.Ceiling((decimal)this.NotificationClipItemCollection.Count / this._elementsPerPage);
                // Handles a page past the end, e.g. page 4 with 13 items (3 pages). The setter
                // stores 3 and re-enters this method for Clip, which fills the slice. The return
                // then ends this outer call, so the sections and notifications after it do not run
                // in this call.
                if (maxPages > 0 && this.NotificationClipPage > maxPages)
                {
                    this.NotificationClipPage = maxPages;
                    return;
                }

                // Reached when the list is empty (maxPages 0) and the page is above 1, e.g. page 2
                // starts at 6, which is past 0 items. The page drops back to 1 and slicing starts
                // at index 0.
                if (currentElemCount > this.NotificationClipItemCollection.Count)
                {
                    currentElemCount = 0;
                    this.NotificationClipPage = 1;
                }

                // Stops at the page size or at the end of the list, e.g. 13 items on page 3 copy
                // only index 12.
                for (int i = currentElemCount; i < this.NotificationClipItemCollection.Count && i < currentElemCount + this._elementsPerPage; i++)
                {
                    this.NotificationClipItemPageCollection.Add(this.NotificationClipItemCollection[i]);
                }
            }

            if (source == NotificationSource.All || source == NotificationSource.Storage)
            {
                // Same slicing and page clamping as the clip section, applied to the storage list.
                currentElemCount = this._elementsPerPage * (this.NotificationStoragePage - 1);
                this.NotificationStorageItemPageCollection.Clear();

                maxPages = (int)Math.Ceiling((decimal)this.NotificationStorageItemCollection.Count / this._elementsPerPage);
                if (maxPages > 0 && this.NotificationStoragePage > maxPages)
                {
                    this.NotificationStoragePage = maxPages;
                    return;
                }

                if (currentElemCount > this.NotificationStorageItemCollection.Count)
                {
                    currentElemCount = 0;
                    this.NotificationStoragePage = 1;
                }

                for (int i = currentElemCount; i < this.NotificationStorageItemCollection.Count && i < currentElemCount + this._elementsPerPage; i++)
                {
                    this.NotificationStorageItemPageCollection.Add(this.NotificationStorageItemCollection[i]);
                }
            }

            if (source == NotificationSource.All || source == NotificationSource.System)
            {
                // Same slicing and page clamping as the clip section, applied to the system list.
                currentElemCount = this._elementsPerPage * (this.NotificationSystemPage - 1);
                this.NotificationSystemItemPageCollection.Clear();

                maxPages = (int)Math.Ceiling((decimal)this.NotificationSystemItemCollection.Count / this._elementsPerPage);
                if (maxPages > 0 && this.NotificationSystemPage > maxPages)
                {
                    this.NotificationSystemPage = maxPages;
                    return;
                }

                if (currentElemCount > this.NotificationSystemItemCollection.Count)
                {
                    currentElemCount = 0;
                    this.NotificationSystemPage = 1;
                }

                for (int i = currentElemCount; i < this.NotificationSystemItemCollection.Count && i < currentElemCount + this._elementsPerPage; i++)
                {
                    this.NotificationSystemItemPageCollection.Add(this.NotificationSystemItemCollection[i]);
                }
            }

            // Raised for every source and label, even when only one source was re-sliced.
            this.NotifyOfPropertyChange(() => this.NotificationStorageItemCollection);
            this.NotifyOfPropertyChange(() => this.NotificationClipItemCollection);
            this.NotifyOfPropertyChange(() => this.NotificationSystemItemCollection);
            this.NotifyOfPropertyChange(() => this.NotificationStorageItemPageCollection);
            this.NotifyOfPropertyChange(() => this.NotificationClipItemPageCollection);
            this.NotifyOfPropertyChange(() => this.NotificationSystemItemPageCollection);
            this.NotifyOfPropertyChange(() => this.NotificationStoragePage);
            this.NotifyOfPropertyChange(() => this.NotificationSystemPage);
            this.NotifyOfPropertyChange(() => this.NotificationClipPage);
            this.NotifyOfPropertyChange(() => this.HasClipNotifications);
            this.NotifyOfPropertyChange(() => this.HasStorageNotifications);
            this.NotifyOfPropertyChange(() => this.HasSystemNotifications);
            this.NotifyOfPropertyChange(() => this.ClipPageLabel);
            this.NotifyOfPropertyChange(() => this.SystemPageLabel);
            this.NotifyOfPropertyChange(() => this.StoragePageLabel);
        }

        public void RefreshNotifications()
        {
            // Discards the previous item instances; page numbers are kept and corrected by the
            // page refresh at the end.
            this.NotificationStorageItemCollection.Clear();
            this.NotificationClipItemCollection.Clear();
            this.NotificationSystemItemCollection.Clear();
            // The count is read from the manager on each pass and items are fetched by index, so
            // each list keeps the manager's order.
            for (int i = 0; i < NotificationManager.Instance.NotificationsCount(); i++)
            {
                var not = NotificationManager.Instance.GetNotification(i);
                var item = new NotificationItemViewModel(not.Type, not.Date, not.Message, not.Sender, this);
                // Any source other than Storage or Clip goes into the system list.
                if (not.Source == NotificationSource.Storage)
                {
                    this.NotificationStorageItemCollection.Add(item);
                }
                else if (not.Source == NotificationSource.Clip)
                {
                    this.NotificationClipItemCollection.Add(item);
                }
                else
                {
                    this.NotificationSystemItemCollection.Add(item);
                }
            }

            this.NotifyOfPropertyChange(() => this.NotificationStorageItemCollection);
            this.NotifyOfPropertyChange(() => this.NotificationClipItemCollection);
            this.NotifyOfPropertyChange(() => this.NotificationSystemItemCollection);
            this.NotifyOfPropertyChange(() => this.HasClipNotifications);
            this.NotifyOfPropertyChange(() => this.HasStorageNotifications);
            this.NotifyOfPropertyChange(() => this.HasSystemNotifications);
            // Runs last so the page slices are cut from the freshly filled full lists.
            this.RefreshNotificationPage(NotificationSource.All);
        }

        #endregion
    }
}
