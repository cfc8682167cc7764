/*
 * Backs the editor for a single Tier of a record profile: it wraps the Tier model, shows its
 * fields as bindable properties, and writes each user change back through
 * RecordProfileRepository.UpdateTier. The constructor builds the target view models in Index
 * order, the audio-mapping output rows, the codec menu tree and the device preset list. It then
 * resolves the selected codec and preset from the stored Kind, KindName and DevicePreset name.
 * Picking a codec, from a menu click through the Codec setter, sets Kind and KindName and updates
 * the advanced option values, the visibility flags, every target's kind and sometimes the tier
 * name. The instance follows target add and delete events and settings changes through the event
 * aggregator, and Dispose unsubscribes it and detaches the menu click handlers.
 */
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValvaVik.Media;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Implements IDataErrorInfo so the view can validate Name, and IHandle for three events so
    /// target rows and audio-mapping visibility track changes made elsewhere.
    /// </summary>
    public class TierViewModel : Screen, ITierViewModel, IDisposable, IDataErrorInfo, IHandle<EntityAddedEvent<Target>>, IHandle<EntityDeletedEvent<Target>>, IHandle<SettingsChangedEvent>
    {
        #region fields

        /// <summary>
        /// The selected codec. During construction it is assigned directly, with no side effects;
        /// afterwards it changes through the Codec setter, which cascades into Kind, KindName and
        /// the advanced options.
        /// </summary>
        private ICodec _codec;
        private BindableCollection<MenuItem> _videoFormatMenuCollection;
        /// <summary>
        /// Only the preset's name is kept on the Tier, in Tier.DevicePreset. This object is looked
        /// up from DevicePresetCollection by that name.
        /// </summary>
        private DevicePreset _devicePreset;
        private bool _disposed;
        private bool _isAdvancedOptionsVisible;
        private bool _isHideAdvancedButtonVisible;
        private bool _isResolutionVisible;
        private bool _isShowAdvancedButtonVisible;
        private BindableCollection<ITargetViewModel> _targetCollection;
        private BindableCollection<int> _audioMappingNumberOfTracksCollection;
        private Tier _tier;

        #endregion

        #region public properties

        /// <summary>
        /// One row per output audio track. The constructor and UpdateNumberOfAudioMappingTracks
        /// keep its count equal to AudioMappingNumberOfTracks.
        /// </summary>
        public BindableCollection<OutputAudioMappingTrackViewModel> OutputTracksCollection { get; private set; }

        public int AudioMappingNumberOfTracks
        {
            get
            {
                return this.Tier.AudioMapping.NumberOfTracks;
            }

            set
            {
                // Like most setters here, it follows the same pattern: return on an unchanged
                // value, write the Tier field, raise notifications, then persist the whole Tier
                // with UpdateTier.
                if (value == this.Tier.AudioMapping.NumberOfTracks)
                {
                    return;
                }

                this.Tier.AudioMapping.NumberOfTracks = value; 
                // The rows are resized before the notification, so a view bound to both values
                // never sees a track count that disagrees with the row count.
                UpdateNumberOfAudioMappingTracks();
                NotifyOfPropertyChange(() => AudioMappingNumberOfTracks);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public bool AudioMappingEnabled
        {
            get
            {
                return this.Tier.AudioMapping.Enabled;
            }

            set
            {
                if (value == this.Tier.AudioMapping.Enabled)
                {
                    return;
                }

                this.Tier.AudioMapping.Enabled = value;
                NotifyOfPropertyChange(() => AudioMappingEnabled);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public bool IsAdvancedOptionsVisible
        {
            get { return _isAdvancedOptionsVisible; }
            set
            {
                if (value == _isAdvancedOptionsVisible)
                {
                    return;
                }

                _isAdvancedOptionsVisible = value;
                NotifyOfPropertyChange(() => IsAdvancedOptionsVisible);
            }
        }

        // Devices is the web proxy codec's kind, EncodingKind_H264Streaming.
        public bool IsDevicesCodecSelected { get { return Kind == MEncodingKind.EncodingKind_H264Streaming; } }
        /// <summary>
        /// True for the streaming kind or for a DnxhrLbCustomCodec. It gates the resolution panel
        /// in ToggleAdvancedOptionsVisibility.
        /// </summary>
        public bool IsResolutionSelected { get { return IsDevicesCodecSelected || Codec is DnxhrLbCustomCodec; } }
        /// <summary>
        /// Read from application settings on every get. The SettingsChangedEvent handler raises the
        /// change notification for it.
        /// </summary>
        public bool IsTierAudioMappingVisible { get { return Properties.Settings.Default.AllowTierAudioMapping; } }

        public bool IsHideAdvancedButtonVisible
        {
            get { return _isHideAdvancedButtonVisible; }
            set
            {
                if (value == _isHideAdvancedButtonVisible)
                {
                    return;
                }

                _isHideAdvancedButtonVisible = value;
                NotifyOfPropertyChange(() => IsHideAdvancedButtonVisible);
            }
        }

        public bool IsShowAdvancedButtonVisible
        {
            get { return _isShowAdvancedButtonVisible; }
            set
            {
                if (value == _isShowAdvancedButtonVisible)
                {
                    return;
                }

                _isShowAdvancedButtonVisible = value;
                NotifyOfPropertyChange(() => IsShowAdvancedButtonVisible);
                // Both derived flags are re-raised here because the button flag changes whenever
                // the codec changes, and so does the codec kind the flags depend on.
                NotifyOfPropertyChange(() => IsDevicesCodecSelected);
                NotifyOfPropertyChange(() => IsResolutionSelected);
            }
        }

        public IEventAggregator EventAggregator { get; set; }
        public IRecordProfileRepository RecordProfileRepository { get; set; }
        public IChannelCounterRepository ChannelCounterRepository { get; set; }
        public IStorageRepository StorageRepository { get; set; }
        public IFolderNamingRepository FolderNamingRepository { get; set; }
        /// <summary>
        /// Get-only, so it is assigned once, in the constructor.
        /// </summary>
        public IInterplayServerRepository InterplayServerRepository { get; }
        public IFileAccelerationServerRepository FileAccelerationServerRepository { get; }

        public bool IsResolutionVisible
        {
            get { return _isResolutionVisible; }
            set
            {
                if (value == _isResolutionVisible)
                {
                    return;
                }

                _isResolutionVisible = value;
                NotifyOfPropertyChange(() => IsResolutionVisible);
            }
        }

        public BindableCollection<DevicePreset> DevicePresetCollection { get; set; }
        public BindableCollection<MVideoEncodingProfile> VideoEncodingProfileCollection { get; set; }
        public BindableCollection<MBurnInTimecode> BurnInTimecodeOptionCollection { get; private set; }

        public MVideoEncodingProfile VideoEncodingProfile
        {
            get { return Tier.VideoEncodingProfile; }
            set
            {
                if (value == Tier.VideoEncodingProfile)
                {
                    return;
                }

                Tier.VideoEncodingProfile = value;
                NotifyOfPropertyChange(() => VideoEncodingProfile);
                // The preset comparison includes the encoding profile, so the reset command's
                // enabled state is refreshed here.
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public DevicePreset DevicePreset
        {
            get { return _devicePreset; }
            set
            {
                if (Equals(value, _devicePreset))
                {
                    return;
                }

                // The name is stored before ResetDevicePresetOptionsToDefault runs, and that call
                // then copies the preset's values into the tier, but only when the streaming kind
                // is selected.
                _devicePreset = value;
                DevicePresetName = _devicePreset.Name;
                ResetDevicePresetOptionsToDefault();
                NotifyOfPropertyChange(() => DevicePreset);
            }
        }

        public bool CanResetDevicePresetOptionsToDefault
        {
            get
            {
                // True as soon as any of the eight editable values differs from the current
                // preset. For example, if Width is edited from the preset's value, this becomes
                // true and stays true until the value is changed back or reset.
                return Width != DevicePreset.Width || Height != DevicePreset.Height || AudioBitRate != DevicePreset.AudioBitRate || VideoBitRate != DevicePreset.VideoBitRate || GopSize != DevicePreset.GopSize || BurnInTimecodeOption != DevicePreset.BurnInTimecodeOption || Volume != DevicePreset.Volume || !(VideoEncodingProfile == DevicePreset.VideoEncodingProfile);
            }
        }

        public string DevicePresetName
        {
            // Writes only the model field and raises a notification; it makes no UpdateTier call
            // of its own.
            get { return Tier.DevicePreset; }
            set
            {
                if (value == Tier.DevicePreset)
                {
                    return;
                }

                Tier.DevicePreset = value;
                NotifyOfPropertyChange(() => DevicePresetName);
            }
        }

        public string Name
        {
            // Besides the user, UpdateCodecName also writes this when the name is empty or is
            // still a codec name.
            get { return Tier.Name; }
            set
            {
                if (Equals(value, Tier.Name))
                {
                    return;
                }

                Tier.Name = value;
                NotifyOfPropertyChange(() => Name);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        /// <summary>
        /// A fixed list of 1 to 16 track counts, offered as the choices for
        /// AudioMappingNumberOfTracks.
        /// </summary>
        public BindableCollection<int> AudioMappingNumberOfTracksCollection
        {
            get
            {
                return _audioMappingNumberOfTracksCollection;
            }
        }

        public MBurnInTimecode BurnInTimecodeOption
        {
            get { return Tier.BurnInTimecodeOption; }
            set
            {
                if (value == Tier.BurnInTimecodeOption)
                {
                    return;
                }

                Tier.BurnInTimecodeOption = value; 
                NotifyOfPropertyChange(() => BurnInTimecodeOption);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// The order of steps matters. Tier must be set before any property that reads it, and the
        /// codec menu must exist before the codec is resolved, because
        /// SelectCodecFromCodecCollection and UpdateCodecName walk that menu. Device presets are
        /// built after the codec is resolved.
        /// </summary>
        public TierViewModel(IEventAggregator eventAggregator, IRecordProfileRepository recordProfileRepository, IChannelCounterRepository channelCounterRepository,
            IStorageRepository storageRepository, IFolderNamingRepository folderNamingRepository, IInterplayServerRepository interplayServerRepository, 
            IFileAccelerationServerRepository fileAccelerationServerRepository, Tier tier)
        {
            this.EventAggregator = eventAggregator;
            // Subscribes at once, so target and settings events can reach this instance; Dispose
            // is what undoes it.
            this.EventAggregator.Subscribe(this);
            this.RecordProfileRepository = recordProfileRepository;
            this.ChannelCounterRepository = channelCounterRepository;
            this.StorageRepository = storageRepository;
            this.FolderNamingRepository = folderNamingRepository;
            this.InterplayServerRepository = interplayServerRepository;
            this.FileAccelerationServerRepository = fileAccelerationServerRepository;
            this.Tier = tier;
            this.TargetCollection = new BindableCollection<ITargetViewModel>();
            this._audioMappingNumberOfTracksCollection = new BindableCollection<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
            // Both assignments read from the same tier they write to, so each setter meets an
            // equal value and returns early. That is why the not-yet-created
            // OutputTracksCollection is never touched here.
            this.AudioMappingEnabled = tier.AudioMapping.Enabled;
            this.AudioMappingNumberOfTracks = tier.AudioMapping.NumberOfTracks;


            this.OutputTracksCollection = new BindableCollection<OutputAudioMappingTrackViewModel>();
            // The collection was just created, so this Clear leaves it empty, as before.
            this.OutputTracksCollection.Clear();
            for (int i = 0; i < this.AudioMappingNumberOfTracks; i++)
            {
                // The stored mapping holds 1-based source track numbers, with 0 meaning unmapped.
                // It is rebuilt on every pass of the loop.
                List<int> audioTrackCollection = tier.AudioMapping.AudioTrackMappingList();
                var outputTrack = new OutputAudioMappingTrackViewModel(i + 1, 16, this);
                // Falls back to the identity mapping, output i+1 to source index i, when there is
                // no mapping, the list is too short, or the entry is 0. With 3 tracks and a stored
                // list [3, 0], output 1 gets index 2, output 2 gets index 1, and output 3 gets
                // index 2.
                if (tier.AudioMapping.AudioTrackMapping == null || audioTrackCollection.Count() <= i || audioTrackCollection[i] == 0)
                {
                    outputTrack.SetAudioTrack(i, true);
                }
                else
                {
                    outputTrack.SetAudioTrack(audioTrackCollection[i] - 1, true);
                }
                this.OutputTracksCollection.Add(outputTrack);
            }

            // Targets are wrapped in ascending Index order, so the on-screen order follows Index
            // and not the stored list order.
            IOrderedEnumerable<Target> orderedTargetCollection = tier.Targets.OrderBy(x => x.Index);
            foreach (var target in orderedTargetCollection)
            {
                this.TargetCollection.Add(new TargetViewModel(this.EventAggregator, this.RecordProfileRepository, this.StorageRepository, this.FolderNamingRepository, this.ChannelCounterRepository, this.InterplayServerRepository, this.FileAccelerationServerRepository, target));
            }

            // The menu is built first because SelectCodecFromCodecCollection searches its child
            // items for the codec matching Kind and KindName.
            CreateMultiLevelCodecCollection();
            SelectCodecFromCodecCollection();

            // Every member of each enum becomes a choice, in the order Enum.GetValues returns
            // them, which is sorted by underlying value.
            VideoEncodingProfileCollection = new BindableCollection<MVideoEncodingProfile>(Enum.GetValues(typeof(MVideoEncodingProfile)).Cast<MVideoEncodingProfile>());
            BurnInTimecodeOptionCollection = new BindableCollection<MBurnInTimecode>(Enum.GetValues(typeof(MBurnInTimecode)).Cast<MBurnInTimecode>());
            CreateDevicePresetCollection();
            // The preset is resolved only after the collection exists, since the lookup uses
            // Single over DevicePresetCollection.
            SelectDevicePresetFromDevicePresetCollection();

            // Runs after the codec is resolved, so an empty or codec-named tier name takes the
            // final KindName.
            UpdateCodecName();
        }

        #endregion

        #region public methods

        /// <summary>
        /// The IDataErrorInfo per-property check. An empty string means the property is valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return ValidateInput(columnName);
            }
        }

        public string Error
        {
            get
            {
                // No object-level error is reported; validation is per property, through the
                // indexer.
                return string.Empty;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public Task HandleAsync(EntityAddedEvent<Target> message, CancellationToken cancellationToken)
        {
            // Added-target events are published for any tier. An event is ignored unless its
            // entity's Id is already in this tier's Targets list.
            if (_tier.Targets.All(x => x.Id != message.Entity.Id))
            {
                return Task.CompletedTask;
            }

            // A new row is appended at the end, not placed by Index as the constructor does.
            this.TargetCollection.Add(new TargetViewModel(this.EventAggregator, this.RecordProfileRepository, this.StorageRepository, this.FolderNamingRepository, this.ChannelCounterRepository, this.InterplayServerRepository, this.FileAccelerationServerRepository, message.Entity));
            return Task.CompletedTask;
        }

        public Task HandleAsync(EntityDeletedEvent<Target> message, CancellationToken cancellationToken)
        {
            // Matches by Id, not by reference, so a deleted entity that is a different instance
            // still finds its row.
            var targetToRemove = TargetCollection.FirstOrDefault(x => x.Target.Id == message.Entity.Id);

            if (targetToRemove == null)
            {
                return Task.CompletedTask;
            }

            // The row is disposed before removal so it releases its own resources. A missing row
            // was already handled above as a no-op.
            targetToRemove.Dispose();
            TargetCollection.Remove(targetToRemove);
            return Task.CompletedTask;
        }

        public BindableCollection<ITargetViewModel> TargetCollection
        {
            get { return _targetCollection; }
            private set
            {
                if (Equals(value, _targetCollection))
                {
                    return;
                }

                _targetCollection = value;
                NotifyOfPropertyChange(() => TargetCollection);
            }
        }

        public BindableCollection<MenuItem> CodecMenuCollection
        {
            get { return _videoFormatMenuCollection; }
            private set
            {
                if (Equals(value, _videoFormatMenuCollection))
                {
                    return;
                }

                _videoFormatMenuCollection = value;
                NotifyOfPropertyChange(() => CodecMenuCollection);
            }
        }

        /// <summary>
        /// Every property that reads straight from the tier is re-notified when the tier object
        /// changes, so bindings refresh in one step.
        /// </summary>
        public Tier Tier
        {
            get
            {
                return _tier;
            }
            set
            {
                if (Equals(value, _tier))
                {
                    return;
                }

                this._tier = value; 
                NotifyOfPropertyChange(() => Tier);
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => AudioBitRate);
                NotifyOfPropertyChange(() => VideoBitRate);
                NotifyOfPropertyChange(() => VideoComponentDepth);
                NotifyOfPropertyChange(() => Height);
                NotifyOfPropertyChange(() => Width);
                NotifyOfPropertyChange(() => GopSize);
                NotifyOfPropertyChange(() => BurnInTimecodeOption);
                NotifyOfPropertyChange(() => Volume);
                NotifyOfPropertyChange(() => KindName);
                NotifyOfPropertyChange(() => IsDevicesCodecSelected);
                NotifyOfPropertyChange(() => IsResolutionSelected);
            }
        }

        /// <summary>
        /// Choosing a codec here, for example from OnCodecMenuItemClick, rewrites the tier's codec
        /// identity and advanced values. Each of those writes persists through UpdateTier.
        /// </summary>
        public ICodec Codec
        {
            get { return _codec; }
            set
            {
                if (Equals(value, _codec))
                {
                    return;
                }

                // The field is set first because the steps below read Codec. UpdateTargetKinds,
                // reached through the KindName setter, checks for WebProxyCodec, and
                // UpdateAdvancedOptionsValues branches on the codec type.
                this._codec = value;
                
                Kind = _codec.Kind;
                KindName = _codec.Name;
                // Values are written before the visibility reset, and the menu header is updated
                // last, using the KindName that was just stored.
                UpdateAdvancedOptionsValues();
                UpdateAdvancedOptionsVisibility();
                UpdateCodecMenuItemSelected();

                NotifyOfPropertyChange(() => Codec);
            }
        }

        /// <summary>
        /// The stored encoding kind. It drives IsDevicesCodecSelected and the list of target kinds.
        /// </summary>
        public MEncodingKind Kind
        {
            get { return Tier.Kind; }
            set
            {
                if (Equals(value, Tier.Kind))
                {
                    return;
                }

                Tier.Kind = value;
                NotifyOfPropertyChange(() => Kind);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        /// <summary>
        /// A constant exposed for binding, most likely to cap the length of the advanced numeric
        /// input fields.
        /// </summary>
        public int MaxAdvancedOptionsInputDigits
        {
            get { return 9; }
        }

        public string AudioBitRateTooltip
        {
            // A readable form of the stored bit rate, for example "2500000" becomes "2.5 mbps".
            get { return bitrateAsString(Tier.AudioBitRate); }
        }

        public string VideoBitRateTooltip
        {
            get { return bitrateAsString(Tier.VideoBitRate); }
        }

        public string VideoBitRate
        {
            get
            {
                return Tier.VideoBitRate;
            }
            set
            {
                if (value == Tier.VideoBitRate)
                {
                    return;
                }

                Tier.VideoBitRate = value;
                NotifyOfPropertyChange(() => VideoBitRate);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                // The tooltip is derived from this value, so it is re-notified along with the
                // reset command.
                NotifyOfPropertyChange(() => VideoBitRateTooltip);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public string VideoComponentDepth
        {
            get { return Tier.VideoComponentDepth; }
            set
            {
                if (value == Tier.VideoComponentDepth)
                {
                    return;
                }

                Tier.VideoComponentDepth = value;
                NotifyOfPropertyChange(() => VideoComponentDepth);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public string AudioBitRate
        {
            get { return Tier.AudioBitRate; }
            set
            {
                if (value == Tier.AudioBitRate)
                {
                    return;
                }

                Tier.AudioBitRate = value;
                NotifyOfPropertyChange(() => AudioBitRate);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                NotifyOfPropertyChange(() => AudioBitRateTooltip);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public string Width
        {
            get { return Tier.Width; }
            set
            {
                if (value == Tier.Width)
                {
                    return;
                }

                Tier.Width = value;
                NotifyOfPropertyChange(() => Width);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public string Height
        {
            get { return Tier.Height; }
            set
            {
                if (value == Tier.Height)
                {
                    return;
                }

                Tier.Height = value;
                NotifyOfPropertyChange(() => Height);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public string GopSize
        {
            get { return Tier.GopSize; }
            set
            {
                if (value == Tier.GopSize)
                {
                    return;
                }

                Tier.GopSize = value;
                NotifyOfPropertyChange(() => GopSize);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        public string Volume
        {
            get
            {
                return Tier.Volume;
            }
            set
            {
                if (value == Tier.Volume)
                {
                    return;
                }

                Tier.Volume = value;
                NotifyOfPropertyChange(() => Volume);
                NotifyOfPropertyChange(() => CanResetDevicePresetOptionsToDefault);
                RecordProfileRepository.UpdateTier(Tier);
            }
        }

        /// <summary>
        /// Changing the kind name also renames the tier when its name is still a codec name,
        /// persists the tier, and then resets every target's kind to the first one allowed for the
        /// new codec.
        /// </summary>
        public string KindName
        {
            get { return Tier.KindName; }
            set
            {
                if (value == Tier.KindName)
                {
                    return;
                }

                Tier.KindName = value;
                NotifyOfPropertyChange(() => KindName);
                UpdateCodecName();
                RecordProfileRepository.UpdateTier(Tier);

                UpdateTargetKinds();
            }
        }

        /// <summary>
        /// Creates a target of the first kind allowed for the current Kind and KindName and hands
        /// it to the repository. This method does not touch TargetCollection; a row for it appears
        /// when the EntityAddedEvent handler receives the event.
        /// </summary>
        public void AddNewTarget()
        {
            var kinds = ElreRia.Utils.TargetHelper.GetTargetKinds(Kind, KindName);
            var firstTargetKind = kinds.First();
            var target = new Target(firstTargetKind, firstTargetKind.ToFriendlyString(), true);

            RecordProfileRepository.AddTargetToRecordProfile(_tier, target);
        }

        /// <summary>
        /// Both arguments are 1-based. For output 2 and source track 5, row [1] has all 16 slots
        /// cleared, slot 4 is set, and the tier stores (2, 5) before being persisted.
        /// </summary>
        public void UpdateAudioMapping(int AudioTrackOutput, int AudioTrackIndex)
        {
            // Clears all 16 source slots first so that each output row ends with exactly one
            // selected source.
            for (int i = 0; i < 16; i++)
            {
                this.OutputTracksCollection[AudioTrackOutput - 1].SetAudioTrack(i, false);
    }
            this.OutputTracksCollection[AudioTrackOutput - 1].SetAudioTrack(AudioTrackIndex - 1, true);
            this.Tier.AudioMapping.SetAudioTrackMapping(AudioTrackOutput, AudioTrackIndex);
            RecordProfileRepository.UpdateTier(Tier);
        }

        public void CanDelete()
        {
            // Asks the user to confirm before deleting. Any answer other than Yes leaves the tier
            // untouched.
            var result = mResUILibrary.Helpers.MessageBoxHelper.PromptDeleteEntity("Codec", Name);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // The wait cursor is restored in finally, so it is cleared even when DeleteTier
            // throws.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                RecordProfileRepository.DeleteTier(Tier);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Closes every mapping popup by clearing IsMappingSelected on each output row.
        /// </summary>
        public void ClosePopups()
        {
            foreach (OutputAudioMappingTrackViewModel outputTrack in OutputTracksCollection)
            {
                outputTrack.IsMappingSelected = false;
            }
        }

        /// <summary>
        /// Keeps at most the given row's popup open by clearing the flag on every other row. The
        /// given row's own flag is left as it is.
        /// </summary>
        public void CheckSelected(int outputTrackIndex)
        {
            foreach (OutputAudioMappingTrackViewModel outputTrack in OutputTracksCollection)
            {
                if (outputTrack.OutputTrackIndex != outputTrackIndex)
                {
                    outputTrack.IsMappingSelected = false;
                }
            }
        }
        /// <summary>
        /// Swaps the show and hide buttons: the hide button always takes the opposite of the new
        /// show value. The options panel and the resolution panel flip only when their codec
        /// condition holds, so for a codec that meets neither condition only the buttons change.
        /// </summary>
        public void ToggleAdvancedOptionsVisibility()
        {
            IsShowAdvancedButtonVisible = !IsShowAdvancedButtonVisible;
            IsHideAdvancedButtonVisible = !IsShowAdvancedButtonVisible;
            if (IsDevicesCodecSelected)
            {
                IsAdvancedOptionsVisible = !IsAdvancedOptionsVisible;
            }

            if (IsResolutionSelected)
            {
                IsResolutionVisible = !IsResolutionVisible;
            }
        }

        public void ResetDevicePresetOptionsToDefault()
        {
            // Presets apply only to the streaming kind, so for any other codec this does nothing.
            if (!IsDevicesCodecSelected)
            {
                return;
            }

            // Each assignment goes through its setter, so each changed value raises its
            // notifications and persists the tier separately.
            Width = DevicePreset.Width;
            Height = DevicePreset.Height;
            AudioBitRate = DevicePreset.AudioBitRate;
            VideoBitRate = DevicePreset.VideoBitRate;
            GopSize = DevicePreset.GopSize;
            BurnInTimecodeOption = DevicePreset.BurnInTimecodeOption;
            Volume = DevicePreset.Volume;
            VideoEncodingProfile = DevicePreset.VideoEncodingProfile;
        }

        #endregion

        #region private methods

        // This gets executed when the user picks an item from the dropdown list (of resolutions)
        private void OnCodecMenuItemClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // Click is a routed event, so a click on any child item bubbles up to the handler on
            // its parent item. Clicks whose original source is not a codec leaf, such as a click
            // on a parent itself, are ignored.
            if (!(routedEventArgs.OriginalSource is ChildCodecMenuItem))
            {
                return;
            }

            var menuItem = (ChildCodecMenuItem)routedEventArgs.OriginalSource;
            Codec = menuItem.Codec;
        }

        /// <summary>
        /// Only adjusts the rows; the stored track mapping is written by UpdateAudioMapping. Going
        /// from 4 to 2 removes the rows at index 3 and then 2; going from 2 to 4 adds outputs 3 and
        /// 4, mapped to source indexes 2 and 3.
        /// </summary>
        private void UpdateNumberOfAudioMappingTracks()
        {
            if (OutputTracksCollection.Count() > this.AudioMappingNumberOfTracks)
            {
                // Removes from the end so the indexes still to visit stay valid.
                for (int i = OutputTracksCollection.Count(); i > this.AudioMappingNumberOfTracks; i--)
                {
                    OutputTracksCollection.RemoveAt(i - 1);
                }
            }
            else if (OutputTracksCollection.Count() < this.AudioMappingNumberOfTracks)
            {
                for (int i = OutputTracksCollection.Count(); i < this.AudioMappingNumberOfTracks; i++)
                {
                    var outputTrack = new OutputAudioMappingTrackViewModel(i + 1, 16, this);
                    // A new row gets the identity default, output i+1 to source index i, the same
                    // as the constructor's fallback.
                    outputTrack.SetAudioTrack(i, true);
                    OutputTracksCollection.Add(outputTrack);
                }
            }
        }

        private void UpdateCodecMenuItemSelected()
        {
            // The menu has a single top-level item, whose header shows the current codec name.
            var menuItem = CodecMenuCollection.First();
            // "Devices" is shown as the friendly name of MEncodingKind.EncodingKind_H264Streaming; any other codec
            // shows its own name.
            menuItem.Header = KindName == "Devices" ? MEncodingKind.EncodingKind_H264Streaming.ToFriendlyString() : KindName;
        }

        /// <summary>
        /// Detaches the Click handlers that CreateMultiLevelCodecCollection attached to each family
        /// item, so the menu items no longer hold a reference to this view model after Dispose.
        /// </summary>
        private void RemoveCodecMenuClickHandlers()
        {
            if (CodecMenuCollection == null)
            {
                return;
            }

            foreach (var parentCodecMenuItemCollection in CodecMenuCollection)
            {
                foreach (var codecMenuItem in parentCodecMenuItemCollection.Items)
                {
                    if (codecMenuItem is ParentMenuItem)
                    {
                        ((ParentMenuItem)codecMenuItem).Click -= OnCodecMenuItemClick;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a two-level menu: one top item labelled with the current codec, holding one item
        /// per codec family from TierHelper, each family holding its codec leaves. The families
        /// appear in the order they are added here.
        /// </summary>
        private void CreateMultiLevelCodecCollection()
        {
            CodecMenuCollection = new BindableCollection<MenuItem>();
            // The stored name "Devices" is replaced by the streaming kind's friendly name, as in
            // UpdateCodecMenuItemSelected.
            ParentMenuItem videoResolutionMenuItem = new ParentMenuItem(KindName == "Devices" ? MEncodingKind.EncodingKind_H264Streaming.ToFriendlyString() : KindName);

            ParentMenuItem avcIntraMenuItem = TierHelper.CreateAvcIntraCodecOptions();
            videoResolutionMenuItem.Items.Add(avcIntraMenuItem);

            ParentMenuItem imxMenuItem = TierHelper.CreateImxCodecOptions();
            videoResolutionMenuItem.Items.Add(imxMenuItem);

            ParentMenuItem xavcMenuItem = TierHelper.CreateXavcCodecOptions();
            videoResolutionMenuItem.Items.Add(xavcMenuItem);

            ParentMenuItem avidProxyMenuItem = TierHelper.CreateAvidProxyCodecOptions();
            videoResolutionMenuItem.Items.Add(avidProxyMenuItem);

            ParentMenuItem dnxhdMenuItem = TierHelper.CreateDnxHdCodecOptions();
            videoResolutionMenuItem.Items.Add(dnxhdMenuItem);

            ParentMenuItem dnxhrMenuItem = TierHelper.CreateDnxHrCodecOptions();
            videoResolutionMenuItem.Items.Add(dnxhrMenuItem);

            ParentMenuItem proresMenuItem = TierHelper.CreateProResCodecOptions();
            videoResolutionMenuItem.Items.Add(proresMenuItem);

            ParentMenuItem webProxyMenuItem = TierHelper.CreateWebProxyCodecOptions();
            videoResolutionMenuItem.Items.Add(webProxyMenuItem);

            ParentMenuItem xdcamMenuItem = TierHelper.CreateXdcamCodecOptions();
            videoResolutionMenuItem.Items.Add(xdcamMenuItem);

            ParentMenuItem uncompressedMenuItem = TierHelper.CreateUncompressedCodecOptions();
            videoResolutionMenuItem.Items.Add(uncompressedMenuItem);

            ParentMenuItem compressedTierMenuItem = TierHelper.CreateCompressedTierCodecOptions();
            videoResolutionMenuItem.Items.Add(compressedTierMenuItem);

            // The handler is attached at the family level and receives leaf clicks through routed
            // event bubbling.
            foreach (var parentCodecMenuItemCollection in videoResolutionMenuItem.Items)
            {
                ((ParentMenuItem)parentCodecMenuItemCollection).Click += OnCodecMenuItemClick;
            }

            CodecMenuCollection.Add(videoResolutionMenuItem);
        }

        /// <summary>
        /// Parses the stored bit string and scales it. "2500000" gives 2.5, so "2.5 mbps";
        /// "1000000" is not above the threshold, so it gives "1000 kbps"; "128000" gives "128
        /// kbps". A null, empty or non-numeric value makes Double.Parse throw, and the result is
        /// "Invalid bitrate".
        /// </summary>
        private string bitrateAsString(string bitrateInBits)
        {
            double bitrate = 0.0;
            try
            {
                bitrate = Double.Parse(bitrateInBits);
                // Values above one million are shown in mbps, rounded to one decimal place; all
                // others are shown in kbps, rounded to a whole number.
                if (bitrate > 1000000)
                {
                    bitrate = bitrate / 1000000;
                    double roundedBitrate = Math.Round(bitrate, 1);
                    return roundedBitrate.ToString() + " mbps";
                }
                else
                {
                    bitrate = bitrate / 1000; // kbps
                    double roundedBitrate = Math.Round(bitrate);
                    return roundedBitrate.ToString() + " kbps";
                }
            }
            catch (Exception)
            {
                return "Invalid bitrate";
            }
        }

        /// <summary>
        /// Writes the field directly instead of using the DevicePreset setter, so the tier's saved
        /// width, bit rates and other values are not overwritten by preset defaults when the view
        /// model loads.
        /// </summary>
        private void SelectDevicePresetFromDevicePresetCollection()
        {
            if (string.IsNullOrEmpty(DevicePresetName))
            {
                // With no stored name, the PresetH264 entry is the default. Single throws if the
                // collection holds no matching preset or more than one.
                _devicePreset = DevicePresetCollection.Single(x => x is PresetH264);
            }
            else
            {
                _devicePreset = DevicePresetCollection.Single(x => x.Name == DevicePresetName);
            }
            DevicePresetName = _devicePreset.Name; // in case DevicePresetName is empty
            NotifyOfPropertyChange(() => DevicePreset);
        }

        /// <summary>
        /// Finds the leaf whose codec Kind matches the stored Kind and whose Name matches KindName.
        /// There is no break, so if several leaves match, the last one in menu order wins.
        /// </summary>
        private void SelectCodecFromCodecCollection()
        {
            foreach (ParentMenuItem parentMenuItemCollection in CodecMenuCollection.First().Items)
            {
                foreach (ChildCodecMenuItem childMenuItem in parentMenuItemCollection.Items)
                {
                    if (childMenuItem.Codec.Kind != Kind)
                    {
                        continue;
                    }

                    // A stored KindName of "Devices" matches the codec whose name is the friendly
                    // string of MEncodingKind.EncodingKind_H264Streaming, the same mapping the menu header uses.
                    if (childMenuItem.Codec.Name != KindName && !(KindName == "Devices" && childMenuItem.Codec.Name == MEncodingKind.EncodingKind_H264Streaming.ToFriendlyString()))
                    {
                        continue;
                    }

                    // Assigned to the field so that UpdateAdvancedOptionsValues does not run and
                    // the tier's stored values survive loading.
                    _codec = childMenuItem.Codec;
                }
            }

            Kind = _codec.Kind;
            // When the stored KindName is "Devices", this replaces it with the matched codec's
            // name. The KindName setter then renames the tier if needed, persists it and resets
            // the target kinds; for an unchanged name it is a no-op.
            KindName = _codec.Name;
            UpdateAdvancedOptionsVisibility();
            NotifyOfPropertyChange(() => Codec);

            // UpdateAdvancedOptionsValues is skipped during loading, so the fixed bit rate of this
            // codec is applied here on its own.
            if (_codec is AvcIntra100Codec)
            {
                VideoBitRate = AvcIntra100Codec.VideoBitRate;
            }
        }

        /// <summary>
        /// Keeps an automatic name in step with the codec. A name that is empty, or equal to any
        /// codec name in the menu, is replaced with KindName, while a custom name is kept.
        /// </summary>
        private void UpdateCodecName()
        {
            if (string.IsNullOrEmpty(Name) || IsStringACodecName(Name))
            {
                Name = KindName;
            }
        }

        /// <summary>
        /// Searches every leaf of the codec menu, so the menu must already exist when this is
        /// called.
        /// </summary>
        private bool IsStringACodecName(string name)
        {
            foreach (ParentMenuItem parentMenuItemCollection in CodecMenuCollection.First().Items)
            {
                foreach (ChildCodecMenuItem childMenuItem in parentMenuItemCollection.Items)
                {
                    if (childMenuItem.Codec.Name == name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void CreateDevicePresetCollection()
        {
            var presetCollection = new List<DevicePreset>
            {
                new Screener(),
                new Android(),
                new Apple(),
                new Mobile(),
                new YouTube(),
                new SocialMedia(),
                new PresetH264()
            };

            // The presets are sorted by Name, so the order of the list above does not affect the
            // displayed order.
            this.DevicePresetCollection = new BindableCollection<DevicePreset>(presetCollection.OrderBy(x => x.Name));
        }

        /// <summary>
        /// Uses the first target kind allowed for the tier's codec, or MP4 for a web proxy codec.
        /// First throws if MP4 is not among the kinds returned.
        /// </summary>
        private void UpdateTargetKinds()
        {
            var kinds = ElreRia.Utils.TargetHelper.GetTargetKinds(Tier.Kind, Tier.KindName);
            var firstTargetKind = Codec is WebProxyCodec ? kinds.First(x => x == MTargetKind.TargetKind_MP4) : kinds.First();

            var target = new Target(firstTargetKind, firstTargetKind.ToFriendlyString(), true);

            // Each row rebuilds its list of allowed kinds before its selection is set, so the new
            // kind name is one of the choices.
            foreach (var targetViewModel in TargetCollection)
            {
                targetViewModel.CreateTargetKindCollection();
                targetViewModel.TargetKindName = target.TargetKind.ToFriendlyString();
            }
        }

        /// <summary>
        /// Any codec change collapses both panels and shows the show button only for a
        /// WebProxyCodec or a DnxhrLbCustomCodec. The derived flags are re-raised in both branches
        /// because Kind may have changed with the codec.
        /// </summary>
        private void UpdateAdvancedOptionsVisibility()
        {
            IsHideAdvancedButtonVisible = false;
            if (Codec is WebProxyCodec || Codec is DnxhrLbCustomCodec)
            {
                IsShowAdvancedButtonVisible = true;
                NotifyOfPropertyChange(() => IsDevicesCodecSelected);
                NotifyOfPropertyChange(() => IsResolutionSelected);
            }
            else
            {
                IsShowAdvancedButtonVisible = false;
                NotifyOfPropertyChange(() => IsDevicesCodecSelected);
                NotifyOfPropertyChange(() => IsResolutionSelected);
            }

            // Both panels are closed so that the next toggle opens them in step with the show and
            // hide buttons.
            IsAdvancedOptionsVisible = false;
            IsResolutionVisible = false;
        }

        /// <summary>
        /// The branches are tested in order and the first matching type wins. Web proxy takes all
        /// values from the current DevicePreset, other listed codecs write their own fixed values,
        /// and each write persists through its setter.
        /// </summary>
        private void UpdateAdvancedOptionsValues()
        {
            if (Codec is WebProxyCodec)
            {
                VideoBitRate = DevicePreset.VideoBitRate;
                Width = DevicePreset.Width;
                Height = DevicePreset.Height;
                GopSize = DevicePreset.GopSize;
                BurnInTimecodeOption = DevicePreset.BurnInTimecodeOption;
                AudioBitRate = DevicePreset.AudioBitRate;
                Volume = DevicePreset.Volume;
                VideoEncodingProfile = DevicePreset.VideoEncodingProfile;
                
            }
            else if (Codec is DnxhrLbCodec)
            {
                Width = DnxhrLbCodec.Width;
                Height = DnxhrLbCodec.Height;
            }
            else if (Codec is DnxhrLbCustomCodec)
            {
                Width = DnxhrLbCustomCodec.Width;
                Height = DnxhrLbCustomCodec.Height;
            }
            else if (Codec is Dnxhd_444_440XCodec)
            {
                VideoBitRate = Dnxhd_444_440XCodec.VideoBitRate;
                VideoComponentDepth = Dnxhd_444_440XCodec.VideoComponentDepth;
            }
            else if (Codec is Dnxhd220XCodec)
            {
                VideoBitRate = Dnxhd220XCodec.VideoBitRate;
                VideoComponentDepth = Dnxhd220XCodec.VideoComponentDepth;
            }
            else if (Codec is Dnxhd220Codec)
            {
                VideoBitRate = Dnxhd220Codec.VideoBitRate;
                VideoComponentDepth = Dnxhd220Codec.VideoComponentDepth;
            }
            else if (Codec is Dnxhd145Codec)
            {
                VideoBitRate = Dnxhd145Codec.VideoBitRate;
                VideoComponentDepth = Dnxhd145Codec.VideoComponentDepth;
            }
            else if (Codec is Dnxhd36Codec)
            {
                VideoBitRate = Dnxhd36Codec.VideoBitRate;
                VideoComponentDepth = Dnxhd36Codec.VideoComponentDepth;
            }

            else if (Codec is Xdcamhd422Codec)
            {
                VideoBitRate = Xdcamhd422Codec.VideoBitRate;
            }
            else if (Codec is Xdcam35Codec)
            {
                VideoBitRate = Xdcam35Codec.VideoBitRate;
            }
            else if (Codec is Xdcam17Codec)
            {
                VideoBitRate = Xdcam17Codec.VideoBitRate;
            }
            else if (Codec is AvcIntra100Codec)
            {
                VideoBitRate = AvcIntra100Codec.VideoBitRate;
            }
            else if (Codec is AvcIntra50Codec)
            {
                VideoBitRate = AvcIntra50Codec.VideoBitRate;
            }
            else if (Codec is ProRes422LT_1920x1080)
            {
                Width = ProRes422LT_1920x1080.Width;
                Height = ProRes422LT_1920x1080.Height;
            }
            else if (Codec is ProRes422Proxy_1920x1080)
            {
                Width = ProRes422Proxy_1920x1080.Width;
                Height = ProRes422Proxy_1920x1080.Height;
            }
            else
            {
                // Codecs not listed above clear the free-form values to empty strings.
                // VideoComponentDepth, BurnInTimecodeOption and VideoEncodingProfile keep their
                // values.
                VideoBitRate = string.Empty;
                AudioBitRate = string.Empty;
                Height = string.Empty;
                Width = string.Empty;
                GopSize = string.Empty;
                Volume = string.Empty;
            }
        }

        /// <summary>
        /// The _disposed guard makes repeated calls harmless; cleanup runs only on the first call
        /// made from Dispose().
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                RemoveCodecMenuClickHandlers();
                EventAggregator.Unsubscribe(this);

            }
            _disposed = true;
        }

        private string ValidateInput(string columnName)
        {
            var result = string.Empty;
            // The only rule is that Name must not be empty; every other column always passes.
            if (columnName == "Name" && string.IsNullOrEmpty(this.Name))
            {
                result = "Please fill Codec Name";
            }

            return result;
        }


        public Task HandleAsync(SettingsChangedEvent message, CancellationToken cancellationToken)
        {
            // When the setting turns tier audio mapping off, mapping is also disabled on the tier,
            // and that change is persisted through the setter. Turning the setting on does not
            // re-enable it.
            if (!Properties.Settings.Default.AllowTierAudioMapping)
            {
                if (AudioMappingEnabled)
                {
                    AudioMappingEnabled = false;
                }
            }

            NotifyOfPropertyChange(() => IsTierAudioMappingVisible);
            return Task.CompletedTask;
        }

        #endregion

    }

}
