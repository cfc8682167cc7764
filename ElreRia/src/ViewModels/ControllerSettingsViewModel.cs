/*
 * Hosts the settings screen as a Caliburn conductor that keeps exactly one settings page active
 * and exposes every injected page as a menu list. Selection goes through SelectedSetting, which
 * event-aggregator messages, GoToServerSettings and the view can all set. A top-level page is
 * activated directly. An entity view model is handed to its owning page by ShowSelectedViewModel,
 * which either loads it and activates that page or shows it inside the page that is already
 * active. The conductor's ActiveItem is the shared state that decides between these two paths.
 */
namespace ElreRia.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Caliburn.Micro;

    using Events;
    using Events.Repository;
    using Interfaces;
    using Model;

    public class ControllerSettingsViewModel : Conductor<IScreen>.Collection.OneActive, IControllerSettingsViewModel,
                                               IHandle<GoToStorageSettingsEvent>,
                                               IHandle<GoToClipnamingSettingsEvent>,
                                               IHandle<GoToFolderNamingSettingsEvent>,
                                               IHandle<GoToGroupSettingsEvent>, IHandle<EntityUpdatedEvent<RecordProfile>>,
                                               IHandle<EntityViewModel>

    {
        /// <summary>
        /// Starts true, so the menu is shown until something hides it; the setter raises a change
        /// notification only when the value really changes.
        /// </summary>
        private bool _isMenuVisible = true;
        /// <summary>
        /// Holds either a top-level settings page or an entity view model chosen inside one, so it
        /// is not always the same object as ActiveItem.
        /// </summary>
        private IScreen _selectedSettingViewModel;
        private ObservableCollection<INamedViewModel> _settingsList;

        public bool IsMenuVisible
        {
            get
            {
                return _isMenuVisible;
            }
            set
            {
                if (_isMenuVisible == value)
                {
                    return;
                }
                _isMenuVisible = value;
                NotifyOfPropertyChange(() => IsMenuVisible);
            }
        }

        /// <summary>
        /// Every dependency is stored once here; SettingsList is built from the stored properties,
        /// so replacing one through its public setter later does not update the menu.
        /// </summary>
        public ControllerSettingsViewModel(
            IEventAggregator eventAggregator,
            IStorageSettingsViewModel storageSettingsViewModel,
            IRecordProfileSettingsViewModel recordProfileSettingsViewModel,
            IServerSettingsViewModel serverSettingsViewModel,
            IClipnamingSettingsViewModel clipnamingSettingsViewModel,
            IWildRecordNamingSettingsViewModel wildRecordNamingSettingsViewModel,
            IMetadataProfileSettingsViewModel metadataProfileSettingsViewModel,	
            IFolderNamingSettingsViewModel folderNamingSettingsViewModel,
            IGeneralSettingsViewModel generalSettingsViewModel,
            IPersonalNoteSettingsViewModel personalNoteSettingsViewModel,
            IImportExportSettingsViewModel importExportSettingsViewModel,
            IStorageStatusSettingsViewModel storageStatusSettingsViewModel,
            IInterplayServerSettingsViewModel interplayServerSettingsViewModel,
            IFileAccelerationServerSettingsViewModel fileAccelerationServerSettingsViewModel,
            IGroupSettingsViewModel groupSettingsViewModel)
        {
	        StorageSettingsViewModel = storageSettingsViewModel;
	        RecordProfileSettingsViewModel = recordProfileSettingsViewModel;
	        ServerSettingsViewModel = serverSettingsViewModel;
	        ClipnamingSettingsViewModel = clipnamingSettingsViewModel;
	        WildRecordNamingSettingsViewModel = wildRecordNamingSettingsViewModel;
	        MetadataProfileSettingsViewModel = metadataProfileSettingsViewModel;
            FolderNamingSettingsViewModel = folderNamingSettingsViewModel;
	        GeneralSettingsViewModel = generalSettingsViewModel;
	        PersonalNoteSettingsViewModel = personalNoteSettingsViewModel;
	        ImportExportSettingsViewModel = importExportSettingsViewModel;
	        StorageStatusSettingsViewModel = storageStatusSettingsViewModel;
            InterplayServerSettingsViewModel = interplayServerSettingsViewModel;
            FileAccelerationServerSettingsViewModel = fileAccelerationServerSettingsViewModel;
	        GroupSettingsViewModel = groupSettingsViewModel;
	        EventAggregator = eventAggregator;
	        // Subscribe registers every IHandle interface the class implements, so the GoTo events
	        // and EntityViewModel messages arrive at the HandleAsync overloads below.
	        EventAggregator.Subscribe(this);


	        // The menu order is the order of these Add calls.
	        SettingsList = new BindableCollection<INamedViewModel>();

	        SettingsList.Add(ServerSettingsViewModel);
	        SettingsList.Add(StorageSettingsViewModel);
	        SettingsList.Add(StorageStatusSettingsViewModel);
	        SettingsList.Add(RecordProfileSettingsViewModel);
            SettingsList.Add(MetadataProfileSettingsViewModel);
            SettingsList.Add(ClipnamingSettingsViewModel);
            SettingsList.Add(FolderNamingSettingsViewModel);
            SettingsList.Add(WildRecordNamingSettingsViewModel);
            SettingsList.Add(InterplayServerSettingsViewModel);
            SettingsList.Add(PersonalNoteSettingsViewModel);
            SettingsList.Add(ImportExportSettingsViewModel);
            SettingsList.Add(GeneralSettingsViewModel);
            SettingsList.Add(FileAccelerationServerSettingsViewModel);
            SettingsList.Add(GroupSettingsViewModel);
        }

        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Finds the server's entity view model on the concrete server settings page and selects
        /// it, which routes through ShowSelectedViewModel. If the page is not a
        /// ServerSettingsViewModel, nothing happens. First throws InvalidOperationException when no
        /// entry has a matching Id, and server must not be null.
        /// </summary>
        public void GoToServerSettings(Server server)
        {
            var viewModel = ServerSettingsViewModel as ServerSettingsViewModel;

            if (viewModel != null)
            {
                var serverViewModel =
                    viewModel.ViewModelCollection.First(x => x.Entity.Id == server.Id);

                SelectedSetting = serverViewModel;
            }
        }

        /// <summary>
        /// The message is itself the view model to select, so it goes straight into SelectedSetting
        /// and is dispatched there.
        /// </summary>
        public Task HandleAsync(EntityViewModel message, CancellationToken cancellationToken)
        {
            if (SelectedSetting != message)
            {
                SelectedSetting = message;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each GoTo event ignores its payload and just selects the matching top-level page, which
        /// the setter then activates directly.
        /// </summary>
        public Task HandleAsync(GoToClipnamingSettingsEvent message, CancellationToken cancellationToken)
        {
            SelectedSetting = ClipnamingSettingsViewModel;
            return Task.CompletedTask;
        }

        public Task HandleAsync(GoToFolderNamingSettingsEvent message, CancellationToken cancellationToken)
        {
            SelectedSetting = FolderNamingSettingsViewModel;
            return Task.CompletedTask;
        }

        public Task HandleAsync(GoToStorageSettingsEvent message, CancellationToken cancellationToken)
        {
            SelectedSetting = StorageSettingsViewModel;
            return Task.CompletedTask;
        }

        public Task HandleAsync(GoToGroupSettingsEvent message, CancellationToken cancellationToken)
        {
            SelectedSetting = GroupSettingsViewModel;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Setting the same instance again is ignored, so there is no repeated activation. Setting
        /// null clears the selection but leaves the current page active. A BaseSettingsViewModel is
        /// activated as a page itself; anything else is treated as an entity and handed to
        /// ShowSelectedViewModel. ActivateItemAsync's task is not awaited, so the setter returns
        /// before activation finishes.
        /// </summary>
        public IScreen SelectedSetting
        {
            get
            {
                return _selectedSettingViewModel;
            }
            set
            {
                if (Equals(value, _selectedSettingViewModel))
                {
                    return;
                }
                _selectedSettingViewModel = value;
                NotifyOfPropertyChange(() => SelectedSetting);

                if (_selectedSettingViewModel != null)
                {
                    if (_selectedSettingViewModel is BaseSettingsViewModel)
                    {
                        ActivateItemAsync(SelectedSetting);
                        return;
                    }

					ShowSelectedViewModel(SelectedSetting);
                }
            }
        }

	    /// <summary>
	    /// Runs when a record profile changes. It raises change notifications for the record
	    /// profile page's collection and for SettingsList so that bound views read them again. The
	    /// loop matches the page by its concrete type, so a different
	    /// IRecordProfileSettingsViewModel implementation gets no notification.
	    /// </summary>
	    public virtual Task HandleAsync(EntityUpdatedEvent<RecordProfile> message, CancellationToken cancellationToken)
	    {
			foreach(var item in SettingsList)
			{
				if (item is RecordProfileSettingsViewModel)
				{
					((RecordProfileSettingsViewModel)(item)).ViewModelCollection.OrderBy(o => o.Entity.Index);
					((RecordProfileSettingsViewModel)(item)).NotifyOfPropertyChange(() => ((RecordProfileSettingsViewModel)(item)).ViewModelCollection);
				}
			}

			NotifyOfPropertyChange(() => SettingsList);
			return Task.CompletedTask;
	    }

        public ObservableCollection<INamedViewModel> SettingsList
        {
            get
            {
                return _settingsList;
            }
            set
            {
                if (Equals(value, _settingsList))
                {
                    return;
                }
                _settingsList = value;
                NotifyOfPropertyChange(() => SettingsList);
            }
        }

        /// <summary>
        /// The injected settings pages. Each is also a menu entry and, in most cases, the owner of
        /// one entity kind in ShowSelectedViewModel.
        /// </summary>
        public IRecordProfileSettingsViewModel RecordProfileSettingsViewModel { get; private set; }
        public IStorageSettingsViewModel StorageSettingsViewModel { get; private set; }
        public IClipnamingSettingsViewModel ClipnamingSettingsViewModel { get; private set; }
        public IWildRecordNamingSettingsViewModel WildRecordNamingSettingsViewModel { get; private set; }
        public IMetadataProfileSettingsViewModel MetadataProfileSettingsViewModel { get; private set; }
        public IFolderNamingSettingsViewModel FolderNamingSettingsViewModel { get; set; }
        public IGeneralSettingsViewModel GeneralSettingsViewModel { get; set; }
        public IPersonalNoteSettingsViewModel PersonalNoteSettingsViewModel { get; private set; }
        public IImportExportSettingsViewModel ImportExportSettingsViewModel { get; set; }
        public IStorageStatusSettingsViewModel StorageStatusSettingsViewModel { get; }
        public IServerSettingsViewModel ServerSettingsViewModel { get; set; }
        public IInterplayServerSettingsViewModel InterplayServerSettingsViewModel { get; set; }
        public IFileAccelerationServerSettingsViewModel FileAccelerationServerSettingsViewModel { get; set; }
        public IGroupSettingsViewModel GroupSettingsViewModel { get; set; }

        /// <summary>
        /// Maps an entity view model to its owning page through the chain of interface checks; the
        /// first match wins, and a type that matches no branch is ignored. If the owning page is
        /// not active, the entity is loaded into it first and then the page is activated, so the
        /// page already holds the entity when it opens. If the page is already active, it just
        /// shows the entity. Example: an IServerViewModel selected while the storage page is active
        /// loads and activates the server page, and a second server selected next only calls
        /// ShowEntityViewModel.
        /// </summary>
        private void ShowSelectedViewModel(IScreen selectedSettingViewModel)
        {
            if (selectedSettingViewModel is IStorageViewModel)
            {
                if (!(ActiveItem is IStorageSettingsViewModel))
                {
                    StorageSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(StorageSettingsViewModel);
                }
                else
                {
                    StorageSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IRecordProfileViewModel)
            {
                if (!(ActiveItem is IRecordProfileSettingsViewModel))
                {
                    RecordProfileSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(RecordProfileSettingsViewModel);
                } 
                else
                {
                    RecordProfileSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IServerViewModel)
            {
                if (!(ActiveItem is IServerSettingsViewModel))
                {
                    ServerSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(ServerSettingsViewModel);
                }
                else
                {
                    ServerSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IClipnamingViewModel)
            {
                if (!(ActiveItem is IClipnamingSettingsViewModel))
                {
                    ClipnamingSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(ClipnamingSettingsViewModel);
                }
                else
                {
                    ClipnamingSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IWildRecordNamingViewModel)
            {
                if (!(ActiveItem is IWildRecordNamingSettingsViewModel))
                {
                    WildRecordNamingSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(WildRecordNamingSettingsViewModel);
                }
                else
                {
                    WildRecordNamingSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IMetadataProfileViewModel)
            {
                if (!(ActiveItem is IMetadataProfileSettingsViewModel))
                {
                    MetadataProfileSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(MetadataProfileSettingsViewModel);
                }
                else
                {
                    MetadataProfileSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IFolderNamingViewModel)
            {
                if (!(ActiveItem is IFolderNamingSettingsViewModel))
                {
                    FolderNamingSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(FolderNamingSettingsViewModel);
                }
                else
                {
                    FolderNamingSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IPersonalNoteViewModel)
            {
                if (!(ActiveItem is IPersonalNoteSettingsViewModel))
                {
                    PersonalNoteSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(PersonalNoteSettingsViewModel);
                }
                else
                {
                    PersonalNoteSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
            else if (selectedSettingViewModel is IInterplayServerViewModel)
            {
                if (!(ActiveItem is IInterplayServerSettingsViewModel))
                {
                    InterplayServerSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(InterplayServerSettingsViewModel);
                }
                else
                {
                    InterplayServerSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }       
            }
            else if (selectedSettingViewModel is IFileAccelerationServerViewModel)
            {
                if (!(ActiveItem is IFileAccelerationServerSettingsViewModel))
                {
                    FileAccelerationServerSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(FileAccelerationServerSettingsViewModel);
                }
                else
                {
                    FileAccelerationServerSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }   
            }
            else if (selectedSettingViewModel is IGroupViewModel)
            {
                if (!(ActiveItem is IGroupSettingsViewModel))
                {
                    GroupSettingsViewModel.LoadViewModel(selectedSettingViewModel);
                    ActivateItemAsync(GroupSettingsViewModel);
                }
                else
                {
                    GroupSettingsViewModel.ShowEntityViewModel(selectedSettingViewModel);
                }
            }
        }
    }
}
