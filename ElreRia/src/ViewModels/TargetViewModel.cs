/*
 * Edits one Target (a record destination) in place, and most setters save each change at once
 * through RecordProfileRepository.UpdateTarget. The constructor fills bindable lists of storages,
 * AAF destinations (storages plus Interplay servers), file acceleration servers and append-path
 * choices from the repositories, then derives the initial selections from the Target. It
 * subscribes to the event aggregator so that add, update and delete events for those entities keep
 * the lists and the derived paths current. Most setters follow one pattern: return early on an
 * equal value, write the Target, raise change notifications for every computed property that
 * depends on it, and save. While UseAvidFilesDestinationToAafFiles is on, storage-side changes are
 * copied to the AAF side. Per-property validation goes through IDataErrorInfo, and Dispose
 * unsubscribes from the aggregator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ValvaVik.Media;
using mResUILibrary.Helpers;
using IStorageRepository = ElreRia.Services.Repository.Interfaces.IStorageRepository;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Handles added, updated and deleted events for Storage, InterplayServer,
    /// FileAccelerationServer and FolderNaming, but only update events for RecordProfile.
    /// </summary>
    public class TargetViewModel : Screen, ITargetViewModel, IDisposable, IDataErrorInfo,
        IHandle<EntityAddedEvent<Storage>>,
        IHandle<EntityUpdatedEvent<Storage>>,
        IHandle<EntityDeletedEvent<Storage>>,
        IHandle<EntityAddedEvent<InterplayServer>>,
        IHandle<EntityUpdatedEvent<InterplayServer>>,
        IHandle<EntityDeletedEvent<InterplayServer>>,
        IHandle<EntityAddedEvent<FileAccelerationServer>>,
        IHandle<EntityUpdatedEvent<FileAccelerationServer>>,
        IHandle<EntityDeletedEvent<FileAccelerationServer>>,
        IHandle<EntityAddedEvent<FolderNaming>>,
        IHandle<EntityUpdatedEvent<FolderNaming>>,
        IHandle<EntityDeletedEvent<FolderNaming>>,
        IHandle<EntityUpdatedEvent<RecordProfile>>
    {
        #region Fields 

        /// <summary>
        /// Selected AppendPathType for AAF. Only this view model holds it; the Target keeps just
        /// the matching FolderNaming and the IsAafAppendPathOnlySelected flag.
        /// </summary>
        private AppendPathType _aafAppendPathType;
        /// <summary>
        /// Selected AAF destination wrapper. The Target stores only the id of the storage or
        /// Interplay server it points at.
        /// </summary>
        private AafDestination _aafDestinationSelected;
        /// <summary>
        /// Set by Dispose(bool) so that a second call does nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Selected storage AppendPathType. The constructor fills it from
        /// Target.StorageFolderNaming without going through the setter.
        /// </summary>
        private AppendPathType _storageAppendPathType;
        private AppendPathType _fileAccelerationAppendPathType;
        /// <summary>
        /// Backing model that almost every property reads and writes through, so it must be set
        /// before any of them is read.
        /// </summary>
        private Target _target;
        private BindableCollection<string> _targetKindCollection;
        /// <summary>
        /// Choices offered for MaxFrameChaseDuration. The constructor assigns them once.
        /// </summary>
        private BindableCollection<float> _maxFrameChaseDurationCollection;
        #endregion Fields 

        #region Constructor 
        /// <summary>
        /// Repositories are assigned before Target, because the Target setter calls
        /// UpdateWrapperName, which can rename and save through RecordProfileRepository.
        /// CreateTargetKindCollection reads Target.Tier, so it also runs only after Target is set.
        /// </summary>
        public TargetViewModel(IEventAggregator eventAggregator,
            IRecordProfileRepository recordProfileRepository,
            IStorageRepository storageRepository,
            IFolderNamingRepository folderNamingRepository,
            IChannelCounterRepository channelCounterRepository,
            IInterplayServerRepository interplayServerRepository,
            IFileAccelerationServerRepository fileAccelerationServerRepository,
            Target target)
        {
            EventAggregator = eventAggregator;
            RecordProfileRepository = recordProfileRepository;
            FolderNamingRepository = folderNamingRepository;
            ChannelCounterRepository = channelCounterRepository;
            InterplayServerRepository = interplayServerRepository;
            FileAccelerationServerRepository = fileAccelerationServerRepository;
            // The lists are created before the loops and before Subscribe, so the loops and the
            // event handlers always have a list to add to.
            Storages = new BindableCollection<Storage>();
            FileAccelerationServers = new BindableCollection<FileAccelerationServer>();
            AafDestinationCollection = new BindableCollection<AafDestination>();

            // Each storage is added twice: once as itself to Storages and once wrapped as an AAF
            // destination. The AAF list therefore holds all storages first, then Interplay
            // servers.
            foreach (Storage storage in storageRepository.GetEntities())
            {
                Storages.Add(storage);
                AafDestinationCollection.Add(new AafDestination(storage));
            }
            foreach (var interplayServer in InterplayServerRepository.GetEntities())
            {
                AafDestinationCollection.Add(new AafDestination(interplayServer));
            }
            foreach (var fileAccelerationServer in fileAccelerationServerRepository.GetEntities())
            {
                FileAccelerationServers.Add(fileAccelerationServer);
            }
            // The Target setter also raises notifications and may reset Name through
            // UpdateWrapperName.
            Target = target;
            // The getter and setter both use Target.UseFileAcceleration, so this assignment hits
            // the equality check and returns without notifying or saving.
            UseFileAcceleration = Target.UseFileAcceleration;
            // Subscribed only after the lists exist, so an event delivered from now on can update
            // them.
            EventAggregator.Subscribe(this);
            // The AppendPathOnly entry always comes first, ahead of one entry per folder naming
            // from the repository.
            AppendPathTypeCollection = new BindableCollection<AppendPathType> { new AppendPathOnly() };
            foreach (FolderNaming folderNaming in FolderNamingRepository.GetEntities())
            {
                AppendPathTypeCollection.Add(new AppendPathType(folderNaming));
            }

            CreateTargetKindCollection();

            //Set AppendPathType based on selected storage on target
            if (IsStorageAppendPathOnlySelected || Target.StorageFolderNaming != null)
                _storageAppendPathType = AppendPathTypeCollection.First(x => x.FolderNaming == Target.StorageFolderNaming);
            //Set AppendPathType based on selected AAF folder naming on target
            if (IsAafAppendPathOnlySelected || Target.AafFolderNaming != null)
                _aafAppendPathType = AppendPathTypeCollection.First(x => x.FolderNaming == Target.AafFolderNaming);
            //Set AppendPathType based on selected file acceleration folder naming on target
            if (IsFileAccelerationAppendPathOnlySelected || Target.FileAccelerationFolderNaming != null)
                _fileAccelerationAppendPathType = AppendPathTypeCollection.First(x => x.FolderNaming == Target.FileAccelerationFolderNaming);

            //Set AafDestination based on selected storage or interplay on target
            if (AafStorage != null)
                _aafDestinationSelected = AafDestinationCollection.First(x => x.Id == AafStorage.Id);
            else if(AafInterplayServer != null)
                _aafDestinationSelected = AafDestinationCollection.First(x => x.Id == AafInterplayServer.Id);
            // Assigned through the property, so a change notification is raised for the list.
            MaxFrameChaseDurationCollection = new BindableCollection<float> { 0.5f, 1, 2, 3, 4, 5, 6 };
        }
        #endregion Constructor 

        #region Properties
        
        #region Services

        public IEventAggregator EventAggregator { get; set; }
        public IRecordProfileRepository RecordProfileRepository { get; set; }
        public IFolderNamingRepository FolderNamingRepository { get; set; }
        public IChannelCounterRepository ChannelCounterRepository { get; set; }
        /// <summary>
        /// Get-only, unlike the services above: these two are fixed at construction.
        /// </summary>
        public IInterplayServerRepository InterplayServerRepository { get; }
        public IFileAccelerationServerRepository FileAccelerationServerRepository { get; }
        #endregion Services

        #region VisibilityProperties

        /// <summary>
        /// Writes straight to the Target. On its own it only tells bindings about the
        /// server-related state that depends on it.
        /// </summary>
        public bool UseFileAcceleration
        {
            get { return Target.UseFileAcceleration; }
            set
            {
                if (value == Target.UseFileAcceleration)
                    return;
                Target.UseFileAcceleration = value;
                // "FileAccelerationServer" is raised by name only when the feature is turned on,
                // so its validation rule, which needs a server while enabled, is re-read.
                if (Target.UseFileAcceleration)
                    OnPropertyChanged(new PropertyChangedEventArgs("FileAccelerationServer"));
                
                NotifyOfPropertyChange(() => IsFileAccelerationServerCollectionVisible);
                NotifyOfPropertyChange(() => IsFileAccelerationCollectionEmpty);
                
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        /// <summary>
        /// Changing this also changes IsMaxFrameChaseDurationVisible, which requires IsGrowing to
        /// be true.
        /// </summary>
        public bool IsGrowing
        {
            get { return Target.IsGrowing; }
            set
            {
                if (value == Target.IsGrowing)
                    return;
                Target.IsGrowing = value;
                NotifyOfPropertyChange(() => IsGrowing);
                NotifyOfPropertyChange(() => IsMaxFrameChaseDurationVisible);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        public bool IsTargetMandatory
        {
            get
            {
                return Target.IsMandatory;
            }
            set
            {
                if (value == Target.IsMandatory)
                    return;
                Target.IsMandatory = value;
                NotifyOfPropertyChange(() => IsTargetMandatory);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        public bool IsGrowingVisible
        {
            // True only for the AvidOPAtom, FileWriter and Nexis kinds, and only while the storage
            // list is visible.
            get { return (TargetKind == MTargetKind.TargetKind_AvidOPAtom || TargetKind == MTargetKind.TargetKind_FileWriter || TargetKind == MTargetKind.TargetKind_Nexis) && IsStorageCollectionVisible; }
        }
        public bool IsMaxFrameChaseDurationVisible
        {
            // Example: an AvidOPAtom target with IsGrowing false hides the chase duration, even
            // when storages exist.
            get { return TargetKind == MTargetKind.TargetKind_AvidOPAtom && IsGrowing && IsStorageCollectionVisible; }
        }
        //Disables the Avid Opatom settings in the GUI when Avid option isn't selected
        public bool IsAvidOpatomSelected
        {
            get { return TargetKind == MTargetKind.TargetKind_AvidOPAtom && IsStorageCollectionVisible; }
        }

        /// <summary>
        /// The ISMV kind shows up twice in TargetKindCollection. The extra "LiveStream" name picks
        /// out the live-stream variant of that kind.
        /// </summary>
        public bool IsLiveStreamSelected
        {
            get
            {
                return TargetKind == MTargetKind.TargetKind_ISMV &&
                       TargetKindName == "LiveStream";
            }
        }

        public bool IsStorageCollectionVisible
        {
            // Hidden when no storages exist or when the live-stream variant is chosen.
            get { return Storages.Any() && !IsLiveStreamSelected; }
        }
        public bool IsStorageCollectionEmpty
        {
            get { return !Storages.Any(); }
        }


        public bool IsFileAccelerationVisible
        {
            // Unlike IsFileAccelerationServerCollectionVisible below, this ignores
            // UseFileAcceleration and checks only that servers exist and the live-stream variant
            // is not chosen.
            get { return !IsFileAccelerationCollectionEmpty && !IsLiveStreamSelected; }
        }
        public bool IsFileAccelerationServerCollectionVisible
        {
            get
            {
                return UseFileAcceleration && FileAccelerationServers.Any() && !IsLiveStreamSelected;
            }

        }
        public bool IsFileAccelerationCollectionEmpty
        {
            get { return !FileAccelerationServers.Any(); }
        }

        #endregion VisibilityProperties

        #region CollectionProperties

        public BindableCollection<Storage> Storages { get; set; }
        public BindableCollection<FileAccelerationServer> FileAccelerationServers { get; set; }
        public BindableCollection<AafDestination> AafDestinationCollection { get; set; }
        /// <summary>
        /// Setting a destination writes either AafInterplayServerId or AafStorageId, and clears the
        /// other side's object reference. A null value takes the storage branch and stores a null
        /// AafStorageId.
        /// </summary>
        public AafDestination AafDestinationSelected
        {
            get { return _aafDestinationSelected; }
            set
            {
                if (Equals(value, _aafDestinationSelected))
                    return;
                _aafDestinationSelected = value;
                if (_aafDestinationSelected != null && _aafDestinationSelected.IsInterplayServer)
                {
                    Target.AafInterplayServerId = _aafDestinationSelected.Id;
                    Target.AafStorage = null;

                    //AafAppendPath format is different when doing AAF to Interplay.Lets use Interplay formatting instead
                    if (!string.IsNullOrEmpty(AafAppendPath))
                        AafAppendPath = Target.AafAppendPath.Replace('\\', '/');
                }
                else
                {
                    Target.AafStorageId = _aafDestinationSelected == null ? (Guid?)null : _aafDestinationSelected.Id;
                    Target.AafInterplayServer = null;

                    //AafAppendPath format is different when doing AAF to Storage.Lets use Windows formatting instead
                    if (!string.IsNullOrEmpty(AafAppendPath))
                        AafAppendPath = Target.AafAppendPath.Replace('/', '\\');
                }

                // Saved only after the id and the path have both been rewritten, so the stored
                // target stays consistent.
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => AafDestinationSelected);

                // The full path is computed from AafStorage or AafInterplayServer, so it has to be
                // re-read after the destination changes.
                NotifyOfPropertyChange(() => AafStorageFullPath);
            }
        }
        #endregion CollectionProperties

        #region DataGetterProperites

        /// <summary>
        /// Empty when no server is chosen; otherwise the helper combines the server with the folder
        /// template below.
        /// </summary>
        public string FileAccelerationFullPath
        {
            get
            {
                if (FileAccelerationServer == null)
                {
                    return string.Empty;
                }
                return ClipCreationHelper.GetPathFromCombiningFileAccelerationAndAppendPath(FileAccelerationServer, FileAccelerationFolderNameTemplate);
            }
        }
        public string StorageFullPath
        {
            get
            {
                if (Storage == null)
                {
                    return string.Empty;
                }

                return ClipCreationHelper.GetPathFromCombiningStorageAndAppendPath(Storage, StorageFolderNameTemplate);
            }
        }
        /// <summary>
        /// With no folder naming this returns the raw append path; with one, it returns an example
        /// path rendered from the Target.
        /// </summary>
        public string FileAccelerationFolderNameTemplate
        {
            get {
                    return FileAccelerationFolderNaming == null ? FileAccelerationAppendPath : FileAccelerationFolderNaming.GetExamplePath(Target);
            }
        }
        /// <summary>
        /// Returns the same value as FileAccelerationFolderNameTemplate. The
        /// FileAccelerationFolderNaming setter notifies this one, and the
        /// FileAccelerationAppendPathType setter notifies the other.
        /// </summary>
        public string FileAccelerationFolderNamingTemplate
        {
            get
            {
                return FileAccelerationFolderNaming == null ? FileAccelerationAppendPath : FileAccelerationFolderNaming.GetExamplePath(Target);
            }
        }
        /// <summary>
        /// Same rule as above for storage. It falls back to StorageAppendPath, which is backed by
        /// Target.AppendPath.
        /// </summary>
        public string StorageFolderNameTemplate
        {
            get { return StorageFolderNaming == null ? StorageAppendPath : StorageFolderNaming.GetExamplePath(Target); }
        }
        /// <summary>
        /// The AAF side passes true as the second argument to GetExamplePath. The storage and file
        /// acceleration templates call the one-argument form.
        /// </summary>
        public string AafFolderNameTemplate
        {
            get
            {
               return AafFolderNaming == null ? AafAppendPath : AafFolderNaming.GetExamplePath(Target, true);
            }
        }

        /// <summary>
        /// A storage destination takes precedence. With neither a storage nor an Interplay server
        /// set, the result is an empty string.
        /// </summary>
        public string AafStorageFullPath
        {
            get 
            {
                if (AafStorage == null)
                {
                    if (AafInterplayServer == null)
                    { return string.Empty;}
                    return ClipCreationHelper.GetPathFromCombiningInterplayServerAndAppendPath(AafInterplayServer, AafFolderNameTemplate);
                }
                    
                return ClipCreationHelper.GetPathFromCombiningStorageAndAppendPath(AafStorage, AafFolderNameTemplate);
            }
        }
        #endregion DataGetterProperites

        #region DataProperites
        public string Livestream
        {
            get { return Target.Livestream; }
            set
            {
                if (value == Target.Livestream)
                    return;
                Target.Livestream = value;
                NotifyOfPropertyChange(() => Livestream);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        /// <summary>
        /// Besides saving, this re-reads AafStorageFullPath, because AafFolderNameTemplate falls
        /// back to this path when no AAF folder naming is set.
        /// </summary>
        public string AafAppendPath
        {
            get { return Target.AafAppendPath; }
            set
            {
                if (value == Target.AafAppendPath)
                    return;
                Target.AafAppendPath = value;
                NotifyOfPropertyChange(() => AafAppendPath);
                NotifyOfPropertyChange(() => AafStorageFullPath);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        #endregion DataProperites

        #region Selectable
        /// <summary>
        /// No setter here. The destination on the Target changes only through
        /// AafDestinationSelected.
        /// </summary>
        public Storage AafStorage
        {
            get { return Target.AafStorage; }
        }
        public InterplayServer AafInterplayServer
        {
            get { return Target.AafInterplayServer; }
        }
        #endregion Selectable

        #region SelectableWithChangeListener

        /// <summary>
        /// Changing the naming changes the template and the full path, so both are re-read before
        /// saving.
        /// </summary>
        public FolderNaming FileAccelerationFolderNaming
        {
            get { return Target.FileAccelerationFolderNaming; }
            set
            {
                if (value == Target.FileAccelerationFolderNaming)
                    return;
                Target.FileAccelerationFolderNaming = value;
                NotifyOfPropertyChange(() => FileAccelerationFolderNaming);
                NotifyOfPropertyChange(() => FileAccelerationFolderNamingTemplate);
                NotifyOfPropertyChange(() => FileAccelerationFullPath);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        /// <summary>
        /// Setting null is allowed. The StorageAppendPathType setter does this when no append-path
        /// type is chosen.
        /// </summary>
        public FolderNaming StorageFolderNaming
        {
            get { return Target.StorageFolderNaming; }
            set
            {
                if (value == Target.StorageFolderNaming)
                    return;
                Target.StorageFolderNaming = value;
                NotifyOfPropertyChange(() => StorageFolderNaming);
                NotifyOfPropertyChange(() => StorageFolderNameTemplate);
                NotifyOfPropertyChange(() => StorageFullPath);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }

        public FolderNaming AafFolderNaming
        {
            get { return Target.AafFolderNaming; }
            set
            {
                if (value == Target.AafFolderNaming)
                    return;
                Target.AafFolderNaming = value;
                NotifyOfPropertyChange(() => AafFolderNaming);
                NotifyOfPropertyChange(() => AafFolderNameTemplate);
                NotifyOfPropertyChange(() => AafStorageFullPath);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }

        #endregion SelectableWithChangeListener

        #region GetterSetter

        /// <summary>
        /// Turning this on copies every storage-side setting to AAF once. While it stays on, the
        /// Storage, StorageAppendPath and StorageAppendPathType setters keep forwarding. Turning it
        /// off leaves the AAF values as they are.
        /// </summary>
        public bool UseAvidFilesDestinationToAafFiles
        {
            get { return Target.UseAvidFilesDestinationToAafFiles; }
            set
            {
                if (value == Target.UseAvidFilesDestinationToAafFiles)
                {
                    return;
                }
                Target.UseAvidFilesDestinationToAafFiles = value;
                NotifyOfPropertyChange(() => UseAvidFilesDestinationToAafFiles);

                if (UseAvidFilesDestinationToAafFiles)
                {
                    UpdateAllAafSettingsToMatchAvidSettings();
                }
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        #endregion GetterSetter

        #region Events

        /// <summary>
        /// Saves before notifying. UpdateWrapperName also uses this setter, so automatic renames
        /// are saved too.
        /// </summary>
        public string Name
        {
            get { return Target.Name; }
            set
            {
                if (Equals(value, Target.Name))
                    return;
                Target.Name = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => Name);
            }
        }
        #endregion Events

        #region SelectableProperties
        /// <summary>
        /// The list is rebuilt in full whenever a folder naming is updated, so references to its
        /// entries can go stale.
        /// </summary>
        public BindableCollection<AppendPathType> AppendPathTypeCollection { get; set; }
        /// <summary>
        /// Choosing null leaves Target.FileAccelerationFolderNaming and its flag as they were,
        /// unlike the storage setter, which clears the naming.
        /// </summary>
        public AppendPathType FileAccelerationAppendPathType
        {
            get { return _fileAccelerationAppendPathType; }
            set
            {
                if (Equals(value, _fileAccelerationAppendPathType))
                    return;
                _fileAccelerationAppendPathType = value;
                NotifyOfPropertyChange(() => FileAccelerationAppendPathType);
                NotifyOfPropertyChange(() => FileAccelerationFolderNameTemplate);
                NotifyOfPropertyChange(() => FileAccelerationFullPath);
                NotifyOfPropertyChange(() => FileAccelerationAppendPathIsVisible);
                if (FileAccelerationAppendPathType != null)
                {
                    FileAccelerationFolderNaming = FileAccelerationAppendPathType.FolderNaming;
                    // Called only inside the null check, because
                    // UpdateIsFileAccelerationAppendPathOnlySelected reads IsAppendPathOnly
                    // without checking for null.
                    UpdateIsFileAccelerationAppendPathOnlySelected();
                }
            }
        }
        /// <summary>
        /// The order matters: the folder naming is written first, then it is forwarded to AAF when
        /// linked, and the append-only flag is updated last. Each of these steps saves through its
        /// own setter.
        /// </summary>
        public AppendPathType StorageAppendPathType
        {
            get { return _storageAppendPathType; }
            set
            {
                if (Equals(value, _storageAppendPathType))
                    return;
                _storageAppendPathType = value;
                NotifyOfPropertyChange(() => StorageAppendPathType);
                NotifyOfPropertyChange(() => StorageFolderNameTemplate);
                NotifyOfPropertyChange(() => StorageFullPath);
                NotifyOfPropertyChange(() => StorageAppendPathIsVisible);

                if(StorageAppendPathType != null)
                {
                    StorageFolderNaming = StorageAppendPathType.FolderNaming;
                }
                else
                {
                    StorageFolderNaming = null;
                }

                // While linked, the AAF side receives the same AppendPathType instance, which in
                // turn sets AafFolderNaming and the AAF flag.
                if (UseAvidFilesDestinationToAafFiles)
                    AafAppendPathType = StorageAppendPathType;

                UpdateIsStorageAppendPathOnlySelected();
            }
        }
        public bool FileAccelerationAppendPathIsVisible
        {
            get { 
                // Visible when a type is chosen and it either has no folder naming or its naming
                // contains an AppendPath metadata element. Example: a naming whose elements
                // include AppendPath shows the field; a naming without one hides it; no choice
                // hides it.
                return FileAccelerationAppendPathType != null && (FileAccelerationAppendPathType.FolderNaming == null || 
                    (FileAccelerationAppendPathType.FolderNaming != null && FileAccelerationAppendPathType.FolderNaming.MetadataElements.Any(x => x.MetadataType == MetadataType.AppendPath))); }
        }
        public bool StorageAppendPathIsVisible
        {
            get
            {
                return StorageAppendPathType != null && (StorageAppendPathType.FolderNaming == null ||
                    (StorageAppendPathType.FolderNaming != null && StorageAppendPathType.FolderNaming.MetadataElements.Any(x => x.MetadataType == MetadataType.AppendPath)));
            }
        }
        /// <summary>
        /// A null choice leaves AafFolderNaming unchanged, but UpdateIsAafAppendPathOnlySelected
        /// then sets the flag to false.
        /// </summary>
        public AppendPathType AafAppendPathType
        {
            get { return _aafAppendPathType; }
            set
            {
                if (Equals(value, _aafAppendPathType))
                    return;
                _aafAppendPathType = value;
                NotifyOfPropertyChange(() => AafAppendPathType);
                NotifyOfPropertyChange(() => IsAafAppendPathOnlySelected);
                NotifyOfPropertyChange(() => AafFolderNameTemplate);
                NotifyOfPropertyChange(() => AafStorageFullPath);
                NotifyOfPropertyChange(() => AafAppendPathIsVisible);
                if (AafAppendPathType != null)
                {
                    AafFolderNaming = AafAppendPathType.FolderNaming;
                }
                UpdateIsAafAppendPathOnlySelected();
            }
        }

        /// <summary>
        /// These three flags are what the constructor checks to restore an append-only selection
        /// when no folder naming is stored.
        /// </summary>
        public bool IsAafAppendPathOnlySelected
        {
            get { return Target.IsAafAppendPathOnlySelected; }
            set
            {
                if (Equals(value, Target.IsAafAppendPathOnlySelected))
                    return;
                Target.IsAafAppendPathOnlySelected = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => IsAafAppendPathOnlySelected);
            }
        }
        public bool IsFileAccelerationAppendPathOnlySelected
        {
            get { return Target.IsFileAccelerationAppendPathOnlySelected; }
            set
            {
                if (Equals(value, Target.IsFileAccelerationAppendPathOnlySelected))
                    return;
                Target.IsFileAccelerationAppendPathOnlySelected = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => IsFileAccelerationAppendPathOnlySelected);
            }
        }
        public bool IsStorageAppendPathOnlySelected
        {
            get { return Target.IsStorageAppendPathOnlySelected; }
            set
            {
                if (Equals(value, Target.IsStorageAppendPathOnlySelected))
                    return;
                Target.IsStorageAppendPathOnlySelected = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => IsStorageAppendPathOnlySelected);
            }
        }

        /// <summary>
        /// Float equality is exact here. The offered values 0.5 and 1 through 6 are all exactly
        /// representable.
        /// </summary>
        public float MaxFrameChaseDuration
        {
            get { return Target.MaxFrameChaseDuration; }
            set
            {
                if (value == Target.MaxFrameChaseDuration)
                    return;
                Target.MaxFrameChaseDuration = value;
                NotifyOfPropertyChange(() => MaxFrameChaseDuration);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        public BindableCollection<float> MaxFrameChaseDurationCollection
        {
            get { return _maxFrameChaseDurationCollection; }
            set
            {
                if (Equals(value, _maxFrameChaseDurationCollection))
                    return;
                _maxFrameChaseDurationCollection = value;
                NotifyOfPropertyChange(() => MaxFrameChaseDurationCollection);
            }
        }

        public bool AafAppendPathIsVisible
        {
            get
            {
                return AafAppendPathType != null && (AafAppendPathType.FolderNaming == null ||
                                                       (AafAppendPathType.FolderNaming != null && AafAppendPathType.FolderNaming.MetadataElements.Any(x => x.MetadataType == MetadataType.AppendPath)));
            }
        }

        /// <summary>
        /// Holds display strings, not MTargetKind values. A selection arrives through
        /// TargetKindName, which maps it back to a kind.
        /// </summary>
        public BindableCollection<String> TargetKindCollection
        {
            get { return _targetKindCollection; }
            set
            {
                if (Equals(value, _targetKindCollection))
                    return;
                _targetKindCollection = value;
                NotifyOfPropertyChange(() => TargetKindCollection);
            }
        }

        /// <summary>
        /// Replacing the Target raises notifications for the Target-backed properties so that
        /// bindings re-read them. The append-path type fields and _aafDestinationSelected are not
        /// recomputed here; they keep the values chosen at construction.
        /// </summary>
        public Target Target
        {
            get { return _target; }
            set
            {
                if (Equals(value, _target))
                    return;
                _target = value;
                NotifyOfPropertyChange(() => IsTargetMandatory);
                NotifyOfPropertyChange(() => Target);
                NotifyOfPropertyChange(() => TargetKind);
                NotifyOfPropertyChange(() => Livestream);
                NotifyOfPropertyChange(() => StorageAppendPath);
                NotifyOfPropertyChange(() => Storages);
                NotifyOfPropertyChange(() => AafDestinationCollection);
                NotifyOfPropertyChange(() => Storage);
                NotifyOfPropertyChange(() => AafDestinationSelected);
                NotifyOfPropertyChange(() => TargetKindName);
                NotifyOfPropertyChange(() => IsAvidOpatomSelected);
                NotifyOfPropertyChange(() => IsLiveStreamSelected);
                NotifyOfPropertyChange(() => IsGrowingVisible);
                NotifyOfPropertyChange(() => IsMaxFrameChaseDurationVisible);
                NotifyOfPropertyChange(() => IsStorageCollectionVisible);

                NotifyOfPropertyChange(() => IsStorageCollectionEmpty);
                NotifyOfPropertyChange(() => AppendPathTypeCollection);
                NotifyOfPropertyChange(() => StorageFolderNaming);
                NotifyOfPropertyChange(() => UseAvidFilesDestinationToAafFiles);
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => UseFileAcceleration);
                NotifyOfPropertyChange(() => FileAccelerationFolderNaming);
                NotifyOfPropertyChange(() => FileAccelerationServers);
                NotifyOfPropertyChange(() => IsFileAccelerationCollectionEmpty);
                NotifyOfPropertyChange(() => IsFileAccelerationServerCollectionVisible);
                NotifyOfPropertyChange(() => FileAccelerationAppendPath);
                NotifyOfPropertyChange(() => FileAccelerationServer);

                // Runs last, so a target whose name is empty or is a kind name takes the current
                // kind name.
                UpdateWrapperName();
            }
        }
        public FileAccelerationServer FileAccelerationServer
        {
            get { return Target.FileAccelerationServer; }
            set
            {
                if (Equals(value, Target.FileAccelerationServer))
                    return;
                Target.FileAccelerationServer = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => FileAccelerationServer);
                NotifyOfPropertyChange(() => FileAccelerationFullPath);
            }
        }
        /// <summary>
        /// While linked, the AAF destination follows the new storage by Id. First throws if that
        /// storage has no wrapper in AafDestinationCollection; the constructor and the storage add
        /// and delete handlers keep the two lists in step.
        /// </summary>
        public Storage Storage
        {
            get { return Target.Storage; }
            set
            {
                if (Equals(value, Target.Storage))
                    return;
                Target.Storage = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => Storage);
                NotifyOfPropertyChange(() => StorageFullPath);

                if (UseAvidFilesDestinationToAafFiles && Storage != null)
                {
                    AafDestinationSelected = AafDestinationCollection.First(x => x.Id == Storage.Id);
                }
            }
        }
        /// <summary>
        /// Backed by Target.AppendPath. While linked, the value is copied to AafAppendPath as-is,
        /// with no separator conversion.
        /// </summary>
        public string StorageAppendPath
        {
            get { return Target.AppendPath; }
            set
            {
                if (value == Target.AppendPath)
                    return;
                Target.AppendPath = value;
                NotifyOfPropertyChange(() => StorageAppendPath);
                NotifyOfPropertyChange(() => StorageFullPath);
                RecordProfileRepository.UpdateTarget(Target);
                if (UseAvidFilesDestinationToAafFiles)
                    AafAppendPath = StorageAppendPath;
            }
        }
        public string FileAccelerationAppendPath
        {
            get { return Target.FileAccelerationAppendPath; }
            set {
                if (value == Target.FileAccelerationAppendPath)
                    return;
                Target.FileAccelerationAppendPath = value;
                NotifyOfPropertyChange(() => FileAccelerationAppendPath);
                NotifyOfPropertyChange(() => FileAccelerationFullPath);
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        /// <summary>
        /// The kind drives the storage, growing, chase-duration and Avid visibility rules, so all
        /// of them are re-read here.
        /// </summary>
        public MTargetKind TargetKind
        {
            get { return Target.TargetKind; }
            set
            {
                if (Equals(value, Target.TargetKind))
                    return;
                Target.TargetKind = value;
                RecordProfileRepository.UpdateTarget(Target);
                NotifyOfPropertyChange(() => TargetKind);
                NotifyOfPropertyChange(() => Storage);
                NotifyOfPropertyChange(() => AafDestinationSelected);
                NotifyOfPropertyChange(() => IsGrowingVisible);
                NotifyOfPropertyChange(() => IsMaxFrameChaseDurationVisible);
                NotifyOfPropertyChange(() => IsAvidOpatomSelected);
                NotifyOfPropertyChange(() => IsLiveStreamSelected);
                NotifyOfPropertyChange(() => IsStorageCollectionVisible);
                NotifyOfPropertyChange(() => IsStorageCollectionEmpty);
                NotifyOfPropertyChange(() => FileAccelerationServer);
            }
        }
        /// <summary>
        /// The kind is derived from the name, and the TargetKind setter saves on its own. The name
        /// then may rename the wrapper and is saved once more at the end.
        /// </summary>
        public string TargetKindName
        {
            get { return Target.TargetKindName; }
            set
            {
                if (value == Target.TargetKindName)
                    return;
                Target.TargetKindName = value;
                TargetKind = TargetStringHelper.GetMTargetKind(Target.TargetKindName);
                NotifyOfPropertyChange(() => TargetKindName);
                NotifyOfPropertyChange(() => IsLiveStreamSelected);
                NotifyOfPropertyChange(() => IsStorageCollectionVisible);
                UpdateWrapperName();
                RecordProfileRepository.UpdateTarget(Target);
            }
        }
        #endregion SelectableProperties

        #endregion Properties

        #region Methods
        #region PublicMethods
        /// <summary>
        /// Kinds come from the tier's kind and kind name. When ISMV is among them, "LiveStream" is
        /// added after the friendly names, so ISMV is offered twice.
        /// </summary>
        public void CreateTargetKindCollection()
        {
            var targetKinds = TargetHelper.GetTargetKinds(Target.Tier.Kind, Target.Tier.KindName);
            var sequence = targetKinds.Select(x => x.ToFriendlyString());
            TargetKindCollection = new BindableCollection<string>(sequence);
            if (targetKinds.Contains(MTargetKind.TargetKind_ISMV))
                TargetKindCollection.Add("LiveStream");
        }
        public void GoToFolderNamingSettings()
        {
            // Publishes without awaiting the returned task.
            EventAggregator.PublishOnUIThreadAsync(new GoToFolderNamingSettingsEvent());
        }
        public void GoToStorageSettings()
        {
            EventAggregator.PublishOnUIThreadAsync(new GoToStorageSettingsEvent());
        }

        /// <summary>
        /// Asks for confirmation, then deletes the target only when the answer is Yes. The wait
        /// cursor is reset in finally, even if DeleteTarget throws.
        /// </summary>
        public void CanDelete()
        {
            MessageBoxResult result;
            result = MessageBoxHelper.PromptDeleteEntity("Record Destination", Name);

            if (result == MessageBoxResult.Yes)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    RecordProfileRepository.DeleteTarget(Target);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
        }
        #endregion PublicMethods

        #region EventHandlers
        /// <summary>
        /// Appends a choice for the new naming. Current selections are kept; only templates and
        /// paths are re-read.
        /// </summary>
        public Task HandleAsync(EntityAddedEvent<FolderNaming> message, CancellationToken cancellationToken)
        {
            AppendPathTypeCollection.Add(new AppendPathType(message.Entity));
            NotifyOfPropertyChange(() => AppendPathTypeCollection);
            NotifyOfPropertyChange(() => StorageFolderNameTemplate);
            NotifyOfPropertyChange(() => StorageFullPath);
            NotifyOfPropertyChange(() => AafFolderNameTemplate);
            NotifyOfPropertyChange(() => AafStorageFullPath);
            return Task.CompletedTask;
        }
        public Task HandleAsync(EntityAddedEvent<InterplayServer> message, CancellationToken cancellationToken)
        {
            AafDestinationCollection.Add(new AafDestination(message.Entity));
            NotifyOfPropertyChange(() => AafDestinationCollection);
            return Task.CompletedTask;
        }
        /// <summary>
        /// A first server can make the file acceleration section visible, so every related
        /// visibility flag is re-read.
        /// </summary>
        public Task HandleAsync(EntityAddedEvent<FileAccelerationServer> message, CancellationToken cancellationToken)
        {
            FileAccelerationServers.Add(message.Entity);
            NotifyOfPropertyChange(() => FileAccelerationAppendPathType);
            NotifyOfPropertyChange(() => FileAccelerationFullPath);
            NotifyOfPropertyChange(() => IsLiveStreamSelected);
            NotifyOfPropertyChange(() => IsFileAccelerationServerCollectionVisible);
            NotifyOfPropertyChange(() => IsFileAccelerationCollectionEmpty);
            NotifyOfPropertyChange(() => IsFileAccelerationVisible);
            NotifyOfPropertyChange(() => UseFileAcceleration);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Added to both lists, matching the constructor, so Storage and
        /// UseAvidFilesDestinationToAafFiles can find the new wrapper by Id.
        /// </summary>
        public Task HandleAsync(EntityAddedEvent<Storage> message, CancellationToken cancellationToken)
        {
            Storages.Add(message.Entity);
            AafDestinationCollection.Add(new AafDestination(message.Entity));
            NotifyOfPropertyChange(() => IsLiveStreamSelected);
            NotifyOfPropertyChange(() => IsAvidOpatomSelected);
            NotifyOfPropertyChange(() => IsStorageCollectionVisible);
            NotifyOfPropertyChange(() => IsStorageCollectionEmpty);
            NotifyOfPropertyChange(() => IsGrowingVisible);
            NotifyOfPropertyChange(() => IsMaxFrameChaseDurationVisible);
            NotifyOfPropertyChange(() => AafDestinationCollection);
            NotifyOfPropertyChange(() => Storages);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Removes the choices whose FolderNaming is the deleted entity. The selected-type fields
        /// and the Target's namings are not changed here; only notifications are raised.
        /// </summary>
        public Task HandleAsync(EntityDeletedEvent<FolderNaming> message, CancellationToken cancellationToken)
        {
            AppendPathTypeCollection.Remove(x => x.FolderNaming == message.Entity);
            NotifyOfPropertyChange(() => AppendPathTypeCollection);
            NotifyOfPropertyChange(() => StorageAppendPathType);
            NotifyOfPropertyChange(() => AafAppendPathType);
            NotifyOfPropertyChange(() => StorageFolderNameTemplate);
            NotifyOfPropertyChange(() => AafFolderNameTemplate);
            NotifyOfPropertyChange(() => AafStorageFullPath);
            NotifyOfPropertyChange(() => StorageAppendPathIsVisible);
            NotifyOfPropertyChange(() => AafAppendPathIsVisible);
            return Task.CompletedTask;
        }
        /// <summary>
        /// The wrapper is removed by Id. _aafDestinationSelected is not cleared; the notification
        /// makes bindings and validation re-read it.
        /// </summary>
        public Task HandleAsync(EntityDeletedEvent<InterplayServer> message, CancellationToken cancellationToken)
        {
            AafDestinationCollection.Remove(x => x.Id == message.Entity.Id);
            NotifyOfPropertyChange(() => AafDestinationSelected);
            NotifyOfPropertyChange(() => AafDestinationCollection);
            return Task.CompletedTask;
        }
        public Task HandleAsync(EntityDeletedEvent<FileAccelerationServer> message, CancellationToken cancellationToken)
        {
            // Removal relies on the collection's equality check against the event's entity.
            FileAccelerationServers.Remove(message.Entity);
            NotifyOfPropertyChange(() => FileAccelerationAppendPathType);
            NotifyOfPropertyChange(() => FileAccelerationFullPath);
            NotifyOfPropertyChange(() => IsLiveStreamSelected);
            NotifyOfPropertyChange(() => IsFileAccelerationServerCollectionVisible);
            NotifyOfPropertyChange(() => IsFileAccelerationCollectionEmpty);
            NotifyOfPropertyChange(() => IsFileAccelerationVisible);
            NotifyOfPropertyChange(() => UseFileAcceleration);
            return Task.CompletedTask;
        }
        public Task HandleAsync(EntityDeletedEvent<Storage> message, CancellationToken cancellationToken)
        {
            // Storages is searched by equality, and the AAF list by Id.
            Storages.Remove(message.Entity);
            AafDestinationCollection.Remove(x => x.Id == message.Entity.Id);
            NotifyOfPropertyChange(() => AafDestinationSelected);
            NotifyOfPropertyChange(() => IsAvidOpatomSelected);
            NotifyOfPropertyChange(() => IsLiveStreamSelected);
            NotifyOfPropertyChange(() => IsStorageCollectionVisible);
            NotifyOfPropertyChange(() => IsStorageCollectionEmpty);
            NotifyOfPropertyChange(() => IsGrowingVisible);
            NotifyOfPropertyChange(() => IsMaxFrameChaseDurationVisible);
            NotifyOfPropertyChange(() => AafStorageFullPath);
            NotifyOfPropertyChange(() => StorageFullPath);
            return Task.CompletedTask;
        }
        /// <summary>
        /// The list is rebuilt rather than patched, and every selection is restored from the
        /// Target's namings.
        /// </summary>
        public Task HandleAsync(EntityUpdatedEvent<FolderNaming> message, CancellationToken cancellationToken)
        {
            RebuildAppendPathCollection();
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityUpdatedEvent<InterplayServer> message, CancellationToken cancellationToken)
        {
            RefreshInterplayServerNameInAafDestinationCollection(message);
            NotifyOfPropertyChange(() => AafStorageFullPath);
            return Task.CompletedTask;
        }
        public Task HandleAsync(EntityUpdatedEvent<FileAccelerationServer> message, CancellationToken cancellationToken)
        {
            NotifyOfPropertyChange(() => FileAccelerationServers); 
            NotifyOfPropertyChange(() => FileAccelerationServer);
            NotifyOfPropertyChange(() => UseFileAcceleration);
            NotifyOfPropertyChange(() => FileAccelerationFullPath);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Reacts only when the updated profile owns this target's tier, and then re-reads the
        /// storage and AAF full paths.
        /// </summary>
        public Task HandleAsync(EntityUpdatedEvent<RecordProfile> message, CancellationToken cancellationToken)
        {
            if (Target.Tier.RecordProfileId == message.Entity.Id)
            {
                NotifyOfPropertyChange(() => StorageFullPath);
                NotifyOfPropertyChange(() => AafStorageFullPath);
            }
            return Task.CompletedTask;
        }
        public Task HandleAsync(EntityUpdatedEvent<Storage> message, CancellationToken cancellationToken)
        {
            RefreshStorageNameInAafDestinationCollection(message);
            NotifyOfPropertyChange(() => AafStorageFullPath);
            NotifyOfPropertyChange(() => StorageFullPath);
            return Task.CompletedTask;
        }
        #endregion EventHandlers
        /// <summary>
        /// Only the first wrapper with a matching Id is renamed, with a suffix added. Example: a
        /// server renamed to "Main" shows as "Main (Interplay)".
        /// </summary>
        private void RefreshInterplayServerNameInAafDestinationCollection(EntityUpdatedEvent<InterplayServer> message)
        {
            foreach (AafDestination afDes in AafDestinationCollection)
            {
                if (afDes.Id != message.Entity.Id)
                    continue;
                afDes.DisplayName = message.Entity.Name + " (Interplay)";
                break;
            }
        }
        /// <summary>
        /// Same as above for storages, but using the plain name with no suffix.
        /// </summary>
        private void RefreshStorageNameInAafDestinationCollection(EntityUpdatedEvent<Storage> message)
        {
            foreach (AafDestination afDest in AafDestinationCollection)
            {
                if (afDest.Id != message.Entity.Id)
                    continue;
                afDest.DisplayName = message.Entity.Name;
                break;
            }
        }
        /// <summary>
        /// A custom name is kept. An empty name, or one that is itself a kind name, is replaced by
        /// TargetKindName through the Name setter, which saves.
        /// </summary>
        private void UpdateWrapperName()
        {
            if (string.IsNullOrEmpty(Name) || TargetStringHelper.IsTargetKindName(Name))
                Name = TargetKindName;
        }
        /// <summary>
        /// The storage naming is cached before the list is cleared, so the storage selection can be
        /// restored by that naming even if StorageFolderNaming changes while the list is rebuilt.
        /// </summary>
        private void RebuildAppendPathCollection()
        {
            var storageFolderNamingCache = StorageFolderNaming;
            AppendPathTypeCollection.Clear();
            AppendPathTypeCollection.Add(new AppendPathOnly());
            foreach (FolderNaming folderNaming in FolderNamingRepository.GetEntities())
            {
                AppendPathTypeCollection.Add(new AppendPathType(folderNaming));
            }
            // Each First matches a null naming to the AppendPathOnly entry, and throws if a
            // target's naming no longer exists in the repository. When linked, the storage
            // assignment also sets the AAF naming before the next line reads it.
            StorageAppendPathType = AppendPathTypeCollection.First(x => x.FolderNaming == storageFolderNamingCache);
            AafAppendPathType = AppendPathTypeCollection.First(x => x.FolderNaming == AafFolderNaming);
            FileAccelerationAppendPathType = AppendPathTypeCollection.First(x => x.FolderNaming == FileAccelerationFolderNaming);
        }
        /// <summary>
        /// No choice counts as not append-only.
        /// </summary>
        private void UpdateIsAafAppendPathOnlySelected()
        {
            if (AafAppendPathType != null)
                IsAafAppendPathOnlySelected = AafAppendPathType.IsAppendPathOnly;
            else
                IsAafAppendPathOnlySelected = false;
        }
        private void UpdateIsFileAccelerationAppendPathOnlySelected()
        {
            // No null check; callers pass only a non-null FileAccelerationAppendPathType.
            IsFileAccelerationAppendPathOnlySelected = FileAccelerationAppendPathType.IsAppendPathOnly;
        }
        private void UpdateIsStorageAppendPathOnlySelected()
        {
            if (StorageAppendPathType != null)
                IsStorageAppendPathOnlySelected = StorageAppendPathType.IsAppendPathOnly;
            else
                IsStorageAppendPathOnlySelected = false;
        }
        /// <summary>
        /// Copies in order: flag, naming, type, path, destination. The type setter then writes the
        /// same naming and flag again from the type. The destination changes only when a storage is
        /// set, and that change may convert separators in the copied path.
        /// </summary>
        private void UpdateAllAafSettingsToMatchAvidSettings()
        {
            IsAafAppendPathOnlySelected = IsStorageAppendPathOnlySelected;
            AafFolderNaming = StorageFolderNaming;
            AafAppendPathType = StorageAppendPathType;
            AafAppendPath = StorageAppendPath;
            if (Storage != null)
                AafDestinationSelected = AafDestinationCollection.First(x => x.Id == Storage.Id);
        }
        /// <summary>
        /// Only disposing == true unsubscribes. The flag is set in both cases, so later calls
        /// return early.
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
        /// <summary>
        /// The keys are the property names that bindings pass in. An empty string means valid, and
        /// any name not listed is always valid. Example: with UseFileAcceleration false, a missing
        /// server passes; with it true, the server message is returned.
        /// </summary>
        private string ValidateInput(string columnName)
        {
            string result = string.Empty;
            switch (columnName)
            {
                case "Name":
                    if (string.IsNullOrEmpty(Name))
                        result = "Please fill Wrapper Name";
                    break;
                case "Storage":
                    if (Storage == null)
                        result = "Please select Storage";
                    break;
                case "AafDestinationSelected":
                    if (AafDestinationSelected == null)
                        result = "Please select Storage or Interplay Server";
                    break;
                case "FileAccelerationServer":
                    if (UseFileAcceleration && FileAccelerationServer == null)
                        result = "Please select a File Acceleration Server";
                    break;
                case "FileAccelerationAppendPathType":
                    if (FileAccelerationAppendPathType == null)
                        result = "Please select Folder Naming or Append Path Only";
                    break;
                case "StorageAppendPathType":
                    if (StorageAppendPathType == null)
                        result = "Please select Folder Naming or Append Path Only";
                    break;
                case "AafAppendPathType":
                    if (AafAppendPathType == null)
                        result = "Please select AAF Folder Naming or Append Path Only";
                    break;
                case "Livestream":
                    if(string.IsNullOrEmpty(Livestream))
                        result = "Please fill Publishing Point";
                    break;
            }
            return result;
        }
        /// <summary>
        /// IDataErrorInfo entry point for per-property checks. Error is always empty, so no
        /// object-level error is ever reported.
        /// </summary>
        public string this[string columnName] => ValidateInput(columnName);
        public string Error => string.Empty;
        /// <summary>
        /// Standard dispose pattern. The class has no finalizer, so SuppressFinalize has no
        /// finalizer to skip.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Methods
    }
}
