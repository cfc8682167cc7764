/*
 * Tracks one storage for the UI: it holds one connection view model per server, plus a controller
 * entry when a setting enables it, and keeps that list in step with server add, delete and
 * setting-change messages from the event aggregator. A background thread, started by the
 * constructor, loops about once a second. Each pass checks every connected server's access to the
 * storage, then refreshes or clears the storage's space info. Each refresh re-raises the derived
 * display properties and re-evaluates the threshold flag, which can trigger notifications and
 * low-space warnings. Dispose stops that thread, unsubscribes and disposes the child view models.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using mResUILibrary.Helpers;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.Views;
using ElreRia.ViewModels.Interfaces;
using Application = System.Windows.Application;

namespace ElreRia.ViewModels
{
    public class StorageStatusViewModel : Screen, IStorageStatusViewModel,
        IHandle<EntityAddedEvent<Server>>,
        IHandle<EntityDeletedEvent<Server>>,
        IHandle<ValidateCredentialsControllerUpdatedEvent>
    {
        /// <summary>
        /// Low-space warning levels, compared against the truncated integer free-space percentage
        /// in CalculateFreeSpacePercentage.
        /// </summary>
        private readonly int _firstPercentageThreshold = 3;
        private readonly int _lastPercentageThreshold = 2;
        private readonly IEventAggregator _eventAggregator;
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;
        private readonly IStorageConsistencyManager _storageConsistencyManager;
        private readonly IStorageRepository _storageRepository;
        /// <summary>
        /// Guards Dispose(bool) so the thread stop, unsubscribe and child disposal run at most
        /// once.
        /// </summary>
        private bool _disposed;
        private bool _isStorageInThreshold;
        private BindableCollection<ServerStorageConnectionViewModel> _serverStorageConnectionCollection;
        private bool _showUsedSpaceInText;
        /// <summary>
        /// Volatile so the polling thread sees the flag set by Dispose on another thread without a
        /// stale cached read.
        /// </summary>
        private volatile bool _stopThread;
        private Thread _storageConnectionThread;
        private StorageSpaceInfo _storageSpaceInfo;
        /// <summary>
        /// Last truncated free-space percentage seen; 0 means no reading yet, and the low-space
        /// warnings are skipped while it is 0.
        /// </summary>
        private int _lastFreeSpacePercentage;

        /// <summary>
        /// Private, but raises change notification and asks the view to redraw whenever the
        /// background loop stores a different value.
        /// </summary>
        private StorageSpaceInfo StorageSpaceInfo
        {
            get
            {
                return _storageSpaceInfo;
            }
            set
            {
                if (Equals(value, _storageSpaceInfo)) return;
                _storageSpaceInfo = value;
                NotifyOfPropertyChange(() => StorageSpaceInfo);
                // Redraw is requested only when the value actually changed, because of the Equals
                // check above.
                DrawStorage();
            }
        }

        /// <summary>
        /// Despite its name, this is the used-space percentage: with 30% free it is 70. While
        /// disconnected, free reads as 0, so this is 100.
        /// </summary>
        private double TotalSpacePercentage
        {
            get
            {
                return 100 - FreeSpacePercentage;
            }
        }

        /// <summary>
        /// Order matters: Storage must be set before the collection is populated and the thread
        /// starts, since both read Storage.Id or Storage.Name. The collection must exist before
        /// PopulateServerStorageViewModelCollection adds to it.
        /// </summary>
        public StorageStatusViewModel(Storage storage, IStorageConsistencyManager storageConsistencyManager,
            IStorageRepository storageRepository, IServerRepository serverRepository, IServerStorageConnectionRepository serverStorageConnectionRepository, IEventAggregator eventAggregator)
        {
            _storageConsistencyManager = storageConsistencyManager;
            _storageRepository = storageRepository;
            _serverStorageConnectionRepository = serverStorageConnectionRepository;
            _eventAggregator = eventAggregator;
            _eventAggregator.Subscribe(this);

            Storage = storage;
            _lastFreeSpacePercentage = 0;
            ServerStorageConnectionCollection = new BindableCollection<ServerStorageConnectionViewModel>();
            PopulateServerStorageViewModelCollection(serverRepository);
            CreateServerStorageConnectionThread();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Needs a connection record for the new server and this storage to already be in the
        /// repository; First throws if none matches.
        /// </summary>
        public Task HandleAsync(EntityAddedEvent<Server> message, CancellationToken cancellationToken)
        {
            var serverStorageConnection = _serverStorageConnectionRepository.GetEntities().First(x => x.ServerId == message.Entity.Id && x.StorageId == Storage.Id);
            ServerStorageConnectionCollection.Add(new ServerStorageConnectionViewModel(message.Entity, Storage, serverStorageConnection, _serverStorageConnectionRepository, _eventAggregator));
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Server> message, CancellationToken cancellationToken)
        {
            // Removes the entry whose server id matches the deleted server.
            ServerStorageConnectionCollection.Remove(viewModel => viewModel.Server.Id == message.Entity.Id);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Adds or removes the controller entry to follow the current value of the
        /// ValidateCredentialsController setting.
        /// </summary>
        public Task HandleAsync(ValidateCredentialsControllerUpdatedEvent message, CancellationToken cancellationToken)
        {
            if (Properties.Settings.Default.ValidateCredentialsController)
            {
                ServerStorageConnectionCollection.Add(CreatemResControllerServerViewModel());
            }
            else
            {
                // Iterates a copy so that removing items does not invalidate the enumerator over
                // the live collection.
                foreach (var viewModel in ServerStorageConnectionCollection.ToList())
                {
                    if (SystemInfoHelper.IsMresControllerServerObject(viewModel.Server))
                    {
                        ServerStorageConnectionCollection.Remove(viewModel);
                    }
                }
            }
            return Task.CompletedTask;
        }

        public BindableCollection<ServerStorageConnectionViewModel> ServerStorageConnectionCollection
        {
            get
            {
                return _serverStorageConnectionCollection;
            }
            set
            {
                if (Equals(value, _serverStorageConnectionCollection)) return;
                _serverStorageConnectionCollection = value;
                NotifyOfPropertyChange(() => ServerStorageConnectionCollection);
            }
        }

        /// <summary>
        /// Toggled by clicking the space text; the text and tooltip both depend on it, so both are
        /// re-raised.
        /// </summary>
        public bool ShowUsedSpaceInText
        {
            get
            {
                return _showUsedSpaceInText;
            }
            set
            {
                if (value == _showUsedSpaceInText) return;
                _showUsedSpaceInText = value;
                NotifyOfPropertyChange(() => ShowUsedSpaceInText);
                NotifyOfPropertyChange(() => StorageSpaceText);
                NotifyOfPropertyChange(() => StorageSpaceTooltip);
            }
        }

        /// <summary>
        /// False both when no info has been read yet or it was cleared, and when the info reports a
        /// lost connection.
        /// </summary>
        public bool IsStorageConnected
        {
            get
            {
                return StorageSpaceInfo != null && StorageSpaceInfo.IsConnected;
            }
        }

        public Storage Storage { get; private set; }

        public double FreeSpacePercentage
        {
            get
            {
                return CalculateFreeSpacePercentage();
            }
        }

        public string StorageSpaceText
        {
            get
            {
                return GetStorageSpaceText();
            }
        }

        /// <summary>
        /// A hand cursor appears only in the same case where the tooltip offers a click (monitored
        /// and connected); otherwise null leaves the default cursor.
        /// </summary>
        public Cursor SpaceTextCursorMode
        {
            get
            {
                return !Storage.IsMonitored || !IsStorageConnected ? null : Cursors.Hand;
            }
        }

        public string StorageSpaceTooltip
        {
            get
            {
                return GetStorageSpaceTooltip();
            }
        }

        /// <summary>
        /// Stored on the Storage entity itself; a change is re-raised to the dependent threshold
        /// properties, re-evaluates the threshold flag, and is written to the database.
        /// </summary>
        public int ThresholdLimit
        {
            get
            {
                return Storage.ThresholdLimit;
            }

            set
            {
                if (value == Storage.ThresholdLimit) return;

                Storage.ThresholdLimit = value;
                NotifyOfPropertyChange(() => ThresholdLimit);
                NotifyOfPropertyChange(() => ThresholdValue);
                NotifyOfPropertyChange(() => ThresholdValueText);
                UpdateIsIsStorageInThreshold();
                UpdateEntityOnDatabase();
            }
        }

        /// <summary>
        /// Setting a different value sends a success or warning notification, so notifications fire
        /// only on transitions.
        /// </summary>
        public bool IsStorageInThreshold
        {
            get
            {
                return _isStorageInThreshold;
            }
            set
            {
                if (value == _isStorageInThreshold) return;
                _isStorageInThreshold = value;
                NotifyOfPropertyChange(() => IsStorageInThreshold);
                SendThresholdNotification();
            }
        }

        public int ThresholdValue
        {
            get
            {
                return CalculateThresholdValue();
            }
        }

        public string ThresholdValueText
        {
            get
            {
                // Returns empty while disconnected so ThresholdValue, which dereferences
                // StorageSpaceInfo, is not evaluated.
                if (!IsStorageConnected) return "";
                return ByteConverter.GetThresholdValueString(ThresholdValue);
            }
        }

        /// <summary>
        /// Called from the polling thread. The old connection state is captured first so that a
        /// change from disconnected to connected can be detected after the refresh.
        /// </summary>
        public void UpdateStorageSpaceInfo()
        {
            var oldIsStorageConnected = IsStorageConnected;
            StorageSpaceInfo = _storageConsistencyManager.GetStorageSpaceInfo(Storage.Id);
            ForceViewModelPropertyChanges();

            // While disconnected, used space reads as 100%, so the flag is already false for any
            // limit up to 100. If the storage reconnects still above the limit, the flag does not
            // change, and its setter would send nothing, so the warning is sent here explicitly.
            if (!oldIsStorageConnected && IsStorageConnected && !IsStorageInThreshold)
            {
                SendThresholdNotification();
            }
        }

        public void ToggleShowUsedSpaceInText()
        {
            ShowUsedSpaceInText = !ShowUsedSpaceInText;
        }

        /// <summary>
        /// Converts the limit percentage of total bytes into gibibytes: 500 GiB total with a 10%
        /// limit gives 536870912000 * 10 / 100 / 1073741824 = 50.
        /// </summary>
        private int CalculateThresholdValue()
        {
            return (int)(StorageSpaceInfo.TotalSpace * ThresholdLimit / 100 / (1024 * 1024 * 1024));
        }

        /// <summary>
        /// Each server must have a connection record for this storage, or First throws and the
        /// constructor fails.
        /// </summary>
        private void PopulateServerStorageViewModelCollection(IServerRepository serverRepository)
        {
            foreach (var server in serverRepository.GetEntities())
            {
                var serverStorageConnection =
                    _serverStorageConnectionRepository.GetEntities().First(x => x.ServerId == server.Id && x.StorageId == Storage.Id);
                var serverStorageConnectionViewModel = new ServerStorageConnectionViewModel(server, Storage, serverStorageConnection, _serverStorageConnectionRepository, _eventAggregator);
                ServerStorageConnectionCollection.Add(serverStorageConnectionViewModel);
            }

            if (Properties.Settings.Default.ValidateCredentialsController)
            {
                ServerStorageConnectionCollection.Add(CreatemResControllerServerViewModel());
            }
        }

        /// <summary>
        /// True when the limit exceeds used space: with a limit of 80 and 30% free, used is 70 and
        /// 80 &gt; 70, so the flag is true and reported as under the limit.
        /// </summary>
        private void UpdateIsIsStorageInThreshold()
        {
            IsStorageInThreshold = ThresholdLimit > TotalSpacePercentage;
        }

        /// <summary>
        /// Sends nothing while disconnected or unmonitored, so threshold flips caused by missing
        /// info stay silent.
        /// </summary>
        private void SendThresholdNotification()
        {
            if (!IsStorageConnected || !Storage.IsMonitored) return;
            if (IsStorageInThreshold)
            {
                NotificationManager.Instance.ShowSuccessNotification($"Storage '{Storage.Name}' is under Threshold limit ({ThresholdLimit}%)", NotificationSource.Storage);
            }
            else
            {
                NotificationManager.Instance.ShowWarningNotification($"Storage '{Storage.Name}' is above Threshold limit ({ThresholdLimit}%)", NotificationSource.Storage);
            }
        }

        /// <summary>
        /// Raises every property derived from StorageSpaceInfo, then recomputes the threshold flag,
        /// which may send a notification from this thread.
        /// </summary>
        private void ForceViewModelPropertyChanges()
        {
            NotifyOfPropertyChange(() => FreeSpacePercentage);
            NotifyOfPropertyChange(() => TotalSpacePercentage);
            NotifyOfPropertyChange(() => IsStorageConnected);
            NotifyOfPropertyChange(() => StorageSpaceText);
            NotifyOfPropertyChange(() => StorageSpaceTooltip);
            NotifyOfPropertyChange(() => SpaceTextCursorMode);
            NotifyOfPropertyChange(() => ThresholdValue);
            NotifyOfPropertyChange(() => ThresholdValueText);

            UpdateIsIsStorageInThreshold();
        }

        /// <summary>
        /// Finds the connection record whose server id text equals AppBootstrapper.ControllerGuid
        /// for this storage; First throws if there is none.
        /// </summary>
        private ServerStorageConnectionViewModel CreatemResControllerServerViewModel()
        {
            var serverStorageConnection =
                        _serverStorageConnectionRepository.GetEntities().First(x => x.ServerId.ToString() == AppBootstrapper.ControllerGuid && x.StorageId == Storage.Id);
            return new ServerStorageConnectionViewModel(
                SystemInfoHelper.CreatemResControllerServer(),
                Storage, serverStorageConnection, _serverStorageConnectionRepository, _eventAggregator);
        }

        private string GetStorageSpaceTooltip()
        {
            if (!Storage.IsMonitored || !IsStorageConnected)
            {
                return null;
            }

            return !ShowUsedSpaceInText ? "Click to show used space" : "Click to show free space";
        }

        /// <summary>
        /// Does nothing until a StorageStatusView is attached. The draw is queued on the UI thread
        /// because the setter runs on the polling thread.
        /// </summary>
        private void DrawStorage()
        {
            var view = GetView() as StorageStatusView;
            if (view == null) return;

            Execute.BeginOnUIThread(view.DrawStorage);
        }

        private void CreateServerStorageConnectionThread()
        {
            _storageConnectionThread = new Thread(StorageConnectionStatusThread)
            {
                IsBackground = true,
                Name = "StorageStatusViewModel Thread " + Storage.Name
            };

            _storageConnectionThread.Start();
        }

        /// <summary>
        /// Checks _stopThread after each server call so Dispose's one-second Join usually succeeds
        /// without having to abort the thread.
        /// </summary>
        private void StorageConnectionStatusThread()
        {
            while (!_stopThread)
            {
                // Works on a copy of the list so the loop does not enumerate the live collection
                // that the message handlers add to and remove from; servers whose AreConnected is
                // false are skipped.
                foreach (var serverStorageConnectionViewModel in ServerStorageConnectionCollection.ToList().Where(x => x.AreConnected))
                {
                    StorageExistResult serverStorageResult = _storageConsistencyManager.ServerCanConnectToStorage(serverStorageConnectionViewModel.Server, Storage);

                    // ReSharper disable once ConvertIfStatementToReturnStatement
                    if (_stopThread) return;

                    serverStorageConnectionViewModel.UpdateConnectionStatus(serverStorageResult);

                    // ReSharper disable once ConvertIfStatementToReturnStatement
                    if (_stopThread) return;
                }

                // An unmonitored storage has its info cleared, so the text switches to the
                // not-monitored message and the threshold and space values reset.
                if (Storage.IsMonitored)
                {
                    UpdateStorageSpaceInfo();
                }
                else
                {
                    ClearStorageSpaceInfo();
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Only acts when there is info to clear, so repeated passes over an unmonitored storage
        /// raise nothing.
        /// </summary>
        private void ClearStorageSpaceInfo()
        {
            if (StorageSpaceInfo != null)
            {
                StorageSpaceInfo = null;
                ForceViewModelPropertyChanges();
            }
        }

        private void UpdateEntityOnDatabase()
        {
            _storageRepository.UpdateEntity(Storage);
        }

        /// <summary>
        /// Has a side effect: every read of FreeSpacePercentage, TotalSpacePercentage or the
        /// threshold check can raise a low-space warning. Returns 0 while disconnected.
        /// </summary>
        private float CalculateFreeSpacePercentage()
        {
            if (!IsStorageConnected)
            {
                return 0;
            }

            // Truncates to a whole percent for the warning logic: 25 GB free of 1000 GB is 2.5%,
            // which becomes 2.
            var percentage = (int) ((float) StorageSpaceInfo.FreeSpace/StorageSpaceInfo.TotalSpace*100);
            if (percentage != _lastFreeSpacePercentage)
            {
                // Warnings need a real previous reading, so the first reading after start, or any
                // reading at 0%, is recorded without warning.
                if (percentage != 0 && _lastFreeSpacePercentage != 0)
                {                    
                    // Fires when crossing from 3 or more to below 3. A drop from 4 to 2 hits this
                    // branch, and a later drop from 2 to 1 hits the next one. A single drop from 5
                    // to 1 fires only this branch.
                    if ((percentage < _firstPercentageThreshold) && (_lastFreeSpacePercentage >= _firstPercentageThreshold))
                    {
                        Application.Current.Dispatcher.Invoke(
                            new Action(() => {MessageBoxHelper.ShowWarning("Storage " + Storage.Name + " is running out of space (<2% left)"); }));
                    }
                    else if ((percentage < _lastPercentageThreshold) && (_lastFreeSpacePercentage >= _lastPercentageThreshold))
                    {
                        Application.Current.Dispatcher.Invoke(
                            new Action(() => { MessageBoxHelper.ShowWarning("Storage " + Storage.Name + " is running out of space (<1% left)"); }));
                    }
                }
                // Updated on every change, so each warning fires once per downward crossing and
                // can fire again after space rises back above the level.
                _lastFreeSpacePercentage = percentage;
            }

            // Returns the untruncated value for display, for example 2.5 rather than 2.
            return (float) StorageSpaceInfo.FreeSpace/StorageSpaceInfo.TotalSpace*100;
        }

        private string GetStorageSpaceText()
        {
            if (!Storage.IsMonitored)
            {
                return "Storage is not being monitored";
            }

            if (!IsStorageConnected)
            {
                return "No storage space information";
            }

            // Used space is derived as total minus free after both are converted to gigabytes.
            var freeSpaceInGb = ByteConverter.ConvertBytesToGigabytes(StorageSpaceInfo.FreeSpace);
            var totalSpaceInGb = ByteConverter.ConvertBytesToGigabytes(StorageSpaceInfo.TotalSpace);
            var usedSpaceInGb = totalSpaceInGb - freeSpaceInGb;

            return !ShowUsedSpaceInText ? ByteConverter.GetFreeStorageSpaceString(freeSpaceInGb, totalSpaceInGb) : ByteConverter.GetUsedStorageSpaceString(usedSpaceInGb, totalSpaceInGb);
        }

        /// <summary>
        /// Stops the polling thread before disposing the child view models it reads, then
        /// unsubscribes so no handler adds to the collection afterwards.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _stopThread = true;

                // Waits up to one second for the loop to see _stopThread, which can take longer if
                // a server check or the one-second sleep is in progress; otherwise the thread is
                // aborted.
                if (!_storageConnectionThread.Join(1000))
                {
                    _storageConnectionThread.Abort();
                }

                _eventAggregator.Unsubscribe(this);
                foreach (var serverStorageConnection in ServerStorageConnectionCollection)
                {
                    serverStorageConnection.Dispose();
                }
            }

            _disposed = true;
        }
    }
}
