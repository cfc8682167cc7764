/*
 * Edits one Storage entity. Its properties wrap the entity's fields, and most edits are saved to
 * the repository and, while the storage is monitored, sent to the storage consistency manager on a
 * thread-pool task. Name and FullPath validation sets error flags that control the monitor toggle,
 * its tooltip and the offer to start monitoring after a successful connection test. Server added,
 * updated and deleted events rebuild the server list, keeping the chosen server by Id where it
 * still exists. Deleting removes the storage's server connections, starts stopping monitoring if
 * it is on, then deletes the entity, and Dispose unsubscribes from the event aggregator.
 */
#region using

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Microsoft.WindowsAPICodePack.Dialogs;
using mResUILibrary.Helpers;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

#endregion

namespace ElreRia.ViewModels
{
    public class StorageViewModel : NamedEntityViewModel<Storage>, IStorageViewModel,
        IHandle<EntityAddedEvent<Server>>, IHandle<EntityUpdatedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>
    {
        private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;
        private readonly IServerRepository _serverRepository;
        private readonly IStorageConsistencyManager _storageConsistencyManager;
        /// <summary>
        /// Guards Dispose(bool) so the event aggregator unsubscribe runs at most once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Set when the user answers anything but Yes to the monitoring prompt; after that, neither
        /// CanPromptToMonitorStorage nor TestStorageConnectionAsync offers the prompt again for
        /// this instance.
        /// </summary>
        private bool _dontPromptToMonitorStorage;
        private bool _hasFullPathError;
        private bool _isStorageConnectionValid;
        private bool _isTestStorageConnectionResultVisible;
        private string _testStorageConnectionResponseErrorMessage;
		private string _storageKindName;
        private Server _selectedServer;
        private BindableCollection<Server> _serverCollection = new BindableCollection<Server>();
	    /// <summary>
	    /// Starts true so the test action is enabled; it is false only while a connection test
	    /// runs.
	    /// </summary>
	    private bool _canTestStorageConnectionAsync = true;

		public Server SelectedServer
	    {
			get { return _selectedServer; }
			set
				{
					// Compares references, not Ids, so PopulateServerCollection can swap in a
					// freshly loaded Server with the same Id and still raise a change.
					if (ReferenceEquals(value, _selectedServer)) return;
					_selectedServer = value;
					NotifyOfPropertyChange(() => SelectedServer);
				}
	    }

		#region Constructors

		public StorageViewModel(
			IEventAggregator eventAggregator,
			IStorageRepository storageRepository,
			IStorageConsistencyManager storageConsistencyManager,
			IServerRepository serverRepository,
			IServerStorageConnectionRepository serverStorageConnectionRepository,
			Storage storage
			)
			: base(eventAggregator, storage, storageRepository, "Storage")
		{
			_storageConsistencyManager = storageConsistencyManager;
			_serverStorageConnectionRepository = serverStorageConnectionRepository;
			_serverRepository = serverRepository;
			// Offers only Generic and Avid, so the StorageKindName setter only ever parses one of
			// these names from the view.
			StorageKindCollection = new BindableCollection<string> {
																   StorageType.Generic.ToString(),
																   StorageType.Avid.ToString (),
			};
			
			// _storageKindName starts null, so the setter always runs here. For an Avid entity,
			// "Avid" is parsed back to Avid, equals Entity.StorageType, and the StorageType setter
			// returns early, so nothing is saved.
			StorageKindName = StorageType.ToString ();
			PopulateServerCollection(_serverRepository);
			// Both fields are validated before the view binds, so the error flags, tooltip and
			// toggle reflect the loaded entity from the start.
			ValidateInput("Name");
			ValidateInput("FullPath");
		}

		#endregion

		#region IDisposable Implementation
		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Despite its name, this asks for confirmation and then performs the deletion itself; any
		/// answer other than Yes does nothing.
		/// </summary>
		public override void CanDelete()
		{
			var entityDisplayName = "";
			INamedEntity namedEntity = Entity;
			if (namedEntity != null)
			{
				entityDisplayName = namedEntity.Name;
			}
			MessageBoxResult messageBoxResult = MessageBoxHelper.PromptDeleteEntity(EntityTypeName, entityDisplayName);
			if (messageBoxResult == MessageBoxResult.Yes)
			{
				// The wait cursor is reset in finally, so it is cleared even when a repository
				// call throws.
				Mouse.OverrideCursor = Cursors.Wait;
				try
				{
					// Connections are removed first, so no server link points to the storage once
					// the entity is deleted.
					_serverStorageConnectionRepository.DeleteStorageConnections(Entity);
					if (IsMonitored)
					{
						// This is not awaited: stop-monitoring runs on the thread pool while the
						// entity deletion below goes ahead at once.
						RemoveStorageAsync();
					}
					EntityRepository.DeleteEntity(Entity);
				}
				finally
				{
					Mouse.OverrideCursor = null;
				}
			}
		}
		#endregion
		
        #region Public Properties


		public string StorageKindName
		{
			get { return _storageKindName; }
			set
				{
					if (value == _storageKindName) return;
					_storageKindName = value;
					NotifyOfPropertyChange(() => StorageKindName);
					// Enum.Parse throws for a name that is not a StorageType member; the values
					// bound from StorageKindCollection are all valid names.
					StorageType = (StorageType) Enum.Parse (typeof(StorageType), value);
				}
		}

	    public StorageType StorageType
	    {
			get { return Entity.StorageType; }
			set
				{
					if (value == Entity.StorageType) return;
					Entity.StorageType = value;
					NotifyOfPropertyChange(() => StorageType);
					// IsAvidStorageType is computed from StorageType, so it has to be raised here
					// too.
					NotifyOfPropertyChange (()=>IsAvidStorageType);
					// Saved first, then the services are told, mirroring the other editable
					// properties.
					UpdateEntityOnDatabase();
					UpdateStorageOnServicesAsync();
				}
	    }

		public bool IsAvidStorageType
		{
			get { return StorageType == StorageType.Avid; }
		}

		public BindableCollection<string> StorageKindCollection { get; set; }

		/// <summary>
		/// Informs the Presenter that the model was recently created, so the user
		/// may be prompted to start monitoring the Storage.
		/// </summary>
		public bool StorageWasCreatedInThisSession { get; set; }

        public string StorageMonitorSliderTooltip
        {
            get
			{
				// With errors the tooltip explains which field blocks monitoring; without errors
				// it reports the current monitoring state.
				return HasValidationErrors ? GetMonitorCheckboxTooltipForInvalidStorage() : GetMonitorCheckboxTooltipForValidStorage ();
            }
        }

        public bool IsMonitored
        {
            get { return Entity.IsMonitored; }
            set
			{
				if (value == Entity.IsMonitored) return;
				Entity.IsMonitored = value;
				NotifyOfPropertyChange(() => IsMonitored);
				// The tooltip text for a valid storage depends on IsMonitored, so it is refreshed
				// too.
				NotifyOfPropertyChange(() => StorageMonitorSliderTooltip);
				UpdateEntityOnDatabase();
				// Runs after the flag is saved; it starts monitoring when set to true and stops it
				// when set to false.
				ToggleStorageMonitoring();
			}
        }

        public string FullPath
        {
            get
            {
                return Entity.FullPath;
            }
            set
            {
                if (value == Entity.FullPath) return;
                Entity.FullPath = value;
                NotifyOfPropertyChange(() => FullPath);
                UpdateEntityOnDatabase();
                UpdateStorageOnServicesAsync();
            }
        }

        public bool HasFullPathError
        {
            get { return _hasFullPathError; }
            set
            {
                if (value == _hasFullPathError) return;
                _hasFullPathError = value;
                NotifyOfPropertyChange(() => HasFullPathError);
                // HasValidationErrors is raised as well so bindings that depend on it refresh.
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public string Username
        {
            get { return Entity.Username; }
            set
            {
                if (value == Entity.Username) return;
                Entity.Username = value;
                NotifyOfPropertyChange(() => Username);
                UpdateEntityOnDatabase();
                UpdateStorageOnServicesAsync();
            }
        }

        public string Password
        {
            get { return Entity.Password; }
            set
            {
                if (value == Entity.Password) return;
                Entity.Password = value;
                NotifyOfPropertyChange(() => Password);
                UpdateEntityOnDatabase();
                UpdateStorageOnServicesAsync();
            }
        }

        public string TestStorageConnectionResponseErrorMessage
        {
            get { return _testStorageConnectionResponseErrorMessage;}
            set
            {
                // Newlines are stripped before the comparison, so messages that differ only in
                // line breaks count as unchanged.
                string result = StringHelpers.RemoveNewLineFromString(value);
                if (result == _testStorageConnectionResponseErrorMessage) return;
                _testStorageConnectionResponseErrorMessage = result;
                NotifyOfPropertyChange(() => TestStorageConnectionResponseErrorMessage);
            }
        }

        public bool IsStorageConnectionValid
        {
            get { return _isStorageConnectionValid; }
            set
            {
                if (value == _isStorageConnectionValid) return;
                _isStorageConnectionValid = value;
                NotifyOfPropertyChange(() => IsStorageConnectionValid);
            }
        }

        /// <summary>
        /// Computed on each read; it is refreshed only when IsTestStorageConnectionResultVisible
        /// changes.
        /// </summary>
        public string TestStorageConnectionMessage
        {
            get { return GetTestStorageConnectionMessage(); }
        }

        public bool IsTestStorageConnectionResultVisible
        {
            get { return _isTestStorageConnectionResultVisible; }
            set
            {
                if (value == _isTestStorageConnectionResultVisible) return;
                _isTestStorageConnectionResultVisible = value;
                NotifyOfPropertyChange(() => IsTestStorageConnectionResultVisible);
                NotifyOfPropertyChange(() => TestStorageConnectionMessage);
            }
        }

        public bool CanTestStorageConnectionAsync
        {
            get { return _canTestStorageConnectionAsync; }
            set
            {
                if (value == _canTestStorageConnectionAsync) return;
                _canTestStorageConnectionAsync = value;
                NotifyOfPropertyChange(() => CanTestStorageConnectionAsync);
            }
        }

        public bool CanToggleStorageMonitor
        {
            // Monitoring can always be switched off, but switched on only when Name and FullPath
            // are valid.
            get { return IsMonitored || !HasValidationErrors; }
        }

        public bool CanPromptToMonitorStorage
        {
            // True only for a new, unmonitored, valid storage whose user has not already declined
            // the prompt.
            get { return !IsMonitored && StorageWasCreatedInThisSession && !HasValidationErrors && !_dontPromptToMonitorStorage; }
        }

        public BindableCollection<Server> ServerCollection
        {
            get { return _serverCollection; }
            set
            {
                if (Equals(value, _serverCollection)) return;
                _serverCollection = value;
                NotifyOfPropertyChange(() => ServerCollection);
            }
        }

        #endregion

        #region Private/Protected methods

        /// <summary>
        /// Loads all the available Servers from the ServerRepository into the
        /// Storage's ServerCollection. If the SelectedServer Id corresponds to one
        /// of the existent Servers, it stays selected; otherwise the first Server
        /// is selected.
        /// </summary>
        private void PopulateServerCollection(IServerRepository serverRepository)
        {
            // The same collection instance is cleared and refilled, so bindings keep working and
            // no ServerCollection change is raised.
            ServerCollection.Clear();
            bool selectedServerExistsInCollection = false;
            foreach (var server in serverRepository.GetEntities())
            {
                ServerCollection.Add(server);
                // Matching is by Id and the new instance replaces the old one. For example, with
                // Id 5 selected and the list reloaded as servers 5 and 7, the new server 5 object
                // becomes selected.
                if (SelectedServer != null && server.Id == SelectedServer.Id)
                {
                    selectedServerExistsInCollection = true;
                    SelectedServer = server;
                }
            }

            // With an empty repository SelectedServer is left as it was, even if that server no
            // longer exists. Otherwise a missing or unset selection falls back to the first
            // server.
            if (ServerCollection.Count > 0)
            {
                if (SelectedServer == null || !selectedServerExistsInCollection)
                    SelectedServer = ServerCollection[0];
            }

            // Raised even when the selection did not change, so the view always re-reads it after
            // a reload.
            NotifyOfPropertyChange(() => SelectedServer);
        }

        protected override bool HasEntityViewModelErrors()
        {
            // Only these two flags count as errors specific to this view model.
            return HasNameError || HasFullPathError;
        }

        private void PromptUserToStartMonitoring()
        {
            string msg = String.Format("Do you want to start monitoring Storage '{0}'?", Entity.Name);
            msg += "\n\nMonitoring Storage allows you to save storage credentials, manage storage space and view connection status.";
            var result = MessageBoxHelper.ShowYesNoCancel(msg, MessageBoxImage.Question, "Yes", "No", "Cancel");

            // Yes goes through the IsMonitored setter, which saves and starts monitoring. No and
            // Cancel both stop further prompts.
            if (result == MessageBoxResult.Yes) IsMonitored = true;
            else
            {
                _dontPromptToMonitorStorage = true;
            }
        }

        private string GetMonitorCheckboxTooltipForInvalidStorage()
        {
            if (HasNameError && HasFullPathError)
            {
                return "Storage cannot be monitored, because Storage's Name and Path are not valid." +
                       "\n\nPlease type a valid Name and Path.";
            }
            // Reached only when at least one error exists, so if Name is valid the Path message is
            // the right one.
            return HasNameError
                       ? "Storage cannot be monitored, because Storage's Name is not valid." +
                         "\n\nPlease type a valid Name."
                       : "Storage cannot be monitored, because Storage's Path is not valid." +
                         "\n\nPlease type a valid Path.";
        }

        private string GetMonitorCheckboxTooltipForValidStorage()
        {
            return IsMonitored
                       ? "Storage is being monitored." +
                         "\n\nWhen a Storage is monitored you can check it status under Storage Status."
                       : "Storage is not monitored." +
                         "\n\nWhen a Storage is monitored you can check it status under Storage Status.";
        }

        public void Browse()
        {
            string fullPath = "";

            // A null path becomes an empty string, so the dialog gets a non-null starting folder.
            if (!String.IsNullOrEmpty(FullPath))
            {
                fullPath = FullPath;
            }

            using (var dialog = new CommonOpenFileDialog { IsFolderPicker = true, Title = "Select Storage location", DefaultDirectory = fullPath, InitialDirectory = fullPath, Multiselect = false})
            {
                CommonFileDialogResult result = dialog.ShowDialog();
                if (result == CommonFileDialogResult.Ok)
                {
                    // Goes through the FullPath setter, which saves the path and updates the
                    // services. A cancelled dialog leaves FullPath unchanged.
                    FullPath = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Tests the storage connection asynchronously and shows a message
        /// indicating whether it could connect or not.
        /// </summary>
        public async void TestStorageConnectionAsync()
        {
            // Hides any old result and disables the test action while the test runs.
            StartTestingStorageConnectionUi();
            // Runs on the thread pool. The code after await resumes on the captured context, which
            // for a WPF UI call is the dispatcher, so the property setters below run on the UI
            // thread.
            TestStorageConnectionResult result = await Task.Run(() => _storageConsistencyManager.TestStorageConnection(FullPath, Username, Password, StorageType, SelectedServer));
            IsStorageConnectionValid = result.IsResultOk;
            TestStorageConnectionResponseErrorMessage = result.ErrorMessage;
            // Re-enables the test action and shows the result, which raises the refreshed
            // TestStorageConnectionMessage.
            FinishedTestingStorageConnectionUi();

            // Unlike CanPromptToMonitorStorage, this does not require the storage to have been
            // created in this session.
            if (IsStorageConnectionValid && !IsMonitored && !HasValidationErrors && !_dontPromptToMonitorStorage)
            {
                PromptUserToStartMonitoring();
            }
        }

        private async void AddStorageAsync()
        {
            // Fire-and-forget from the caller's side: callers do not wait for monitoring to start.
            Task task = Task.Run(() => _storageConsistencyManager.StartMonitoringStorage(Entity));
            await task;
        }

        private void ToggleStorageMonitoring()
        {
            if (IsMonitored) AddStorageAsync();
            else RemoveStorageAsync();
        }

        private void FinishedTestingStorageConnectionUi()
        {
            IsTestStorageConnectionResultVisible = true;
            CanTestStorageConnectionAsync = true;
        }

        /// <summary>
        /// The visibility flag goes false first, so the message refreshes when it turns true again.
        /// </summary>
        private void StartTestingStorageConnectionUi()
        {
            IsTestStorageConnectionResultVisible = false;
            CanTestStorageConnectionAsync = false;
        }
        
        /// <summary>
        /// Returns the error text for the named field. Any other name returns an empty string but
        /// still refreshes the border colour, the toggle and the tooltip.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            string currentError = string.Empty;
            switch (columnName)
            {
                case "Name":
                    HasNameError = GetNameError(ref currentError);
                    break;
                
				case "FullPath":
                    HasFullPathError = GetFullPathError(ref currentError);
                    break;
            }
            UpdateBorderColor();
            NotifyOfPropertyChange(() => CanToggleStorageMonitor);
            NotifyOfPropertyChange(() => StorageMonitorSliderTooltip);
            return currentError;
        }

        /// <summary>
        /// An empty path is reported before format is checked. For example, "" gives "Please fill
        /// Path" and the validity check is skipped.
        /// </summary>
        public bool GetFullPathError(ref string currentError)
        {
            bool hasPathError = false;

            if (String.IsNullOrEmpty(FullPath))
            {
                currentError = "Please fill Path";
                hasPathError = true;
            }
            else if(!IsFullPathValid())
            {
                currentError = "Path is not valid";
                hasPathError = true;
            }

            return hasPathError;
        }

        private async void RemoveStorageAsync()
        {
            Task task = Task.Run(() => _storageConsistencyManager.StopMonitoringStorage(Entity));
            await task;
        }

        private async void UpdateStorageOnServicesAsync()
        {
            // Any edit hides the last test result, since it may no longer match the settings.
            // Unmonitored storage stops here without contacting the services.
            if (IsTestStorageConnectionResultVisible) IsTestStorageConnectionResultVisible = false;
            if (!IsMonitored) return;

            Task task = Task.Run(() => _storageConsistencyManager.UpdateStorage(Entity));
            await task;
        }

        private string GetTestStorageConnectionMessage()
        {
            // The error text is shown after either wording, including on success.
            return !IsStorageConnectionValid ? String.Format("Connection failed: {0}", TestStorageConnectionResponseErrorMessage) : String.Format("Connection succeeded {0}", TestStorageConnectionResponseErrorMessage);
        }
                
        /// <summary>
        /// Standard dispose pattern: only a managed Dispose call unsubscribes, and _disposed makes
        /// repeat calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                EventAggregator.Unsubscribe(this);
            }
            
            _disposed = true;
        }

        private bool IsFullPathValid()
        {
            // The path is valid if any of the three checks accepts it, so a rooted path passes
            // even when the helpers reject it.
            return PathHelper.IsPathUnc(FullPath) ||
                   PathHelper.IsLocalPath(FullPath) ||
                   System.IO.Path.IsPathRooted(FullPath); 
        }
        #endregion

        #region Repository Event handlers

        public Task HandleAsync(EntityUpdatedEvent<Server> message, CancellationToken cancellationToken)
        {
            // Each server event rebuilds the whole list, whichever server changed, so renamed,
            // added or removed servers are picked up.
            PopulateServerCollection(_serverRepository);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Server> message, CancellationToken cancellationToken)
        {
            PopulateServerCollection(_serverRepository);
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityAddedEvent<Server> message, CancellationToken cancellationToken)
        {
            PopulateServerCollection(_serverRepository);
            return Task.CompletedTask;
        }
        #endregion		
    }
}
