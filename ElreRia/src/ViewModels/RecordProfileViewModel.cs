/*
 * Presents and edits one record profile. It wraps a RecordProfile entity and keeps one
 * TierViewModel per tier. Validation runs when the name is checked and when events report a tier
 * added or a related entity deleted. Each run recomputes IsValid, ProfileError and the summary
 * text and marks the entity Changed. The profile can also be copied with its tiers and targets,
 * moved to a new position by shifting the Index of neighbouring profiles, or deleted after a
 * confirmation prompt. Dispose unsubscribes the instance from the event aggregator.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using ValvaVik.Media;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using mResUILibrary.Helpers;

namespace ElreRia.ViewModels
{
	/// <summary>
	/// Each IHandle interface is met by one HandleAsync method below; every handler does its work
	/// synchronously and returns a completed task.
	/// </summary>
	public class RecordProfileViewModel : NamedEntityViewModel<RecordProfile>, IRecordProfileViewModel, IHandle<EntityAddedEvent<Tier>>, 
		IHandle<EntityDeletedEvent<FolderNaming>>, IHandle<EntityDeletedEvent<InterplayServer>>, IHandle<EntityDeletedEvent<FileAccelerationServer>>, 
		IHandle<EntityDeletedEvent<Storage>>, IHandle<EntityDeletedEvent<Target>>, IHandle<EntityDeletedEvent<Tier>>
	{
		/// <summary>
		/// Set by Dispose(bool) so that a second Dispose call returns early and does not
		/// unsubscribe twice.
		/// </summary>
		private bool _disposed;
		private bool _isCollapsed;
		private string _summary;
		private string _profileError;
		private BindableCollection<ITierViewModel> _tierCollection;

		#region PROPERTIES

		public IChannelCounterRepository ChannelCounterRepository { get; set; }

		public IStorageRepository StorageRepository { get; set; }

		public IFolderNamingRepository FolderNamingRepository { get; set; }
		
		public IInterplayServerRepository InterplayServerRepository { get; }

		public IFileAccelerationServerRepository FileAccelerationServerRepository { get; }

		/// <summary>
		/// Passes straight through to the entity; ValidateRecordProfile sets this to true on every
		/// run, so any revalidation marks the entity as changed.
		/// </summary>
		public bool Changed
		{
			get { return Entity.Changed; }
			set
			{
				Entity.Changed = value;
				NotifyOfPropertyChange(() => Changed);
			}
		}

		public string ProfileSummary
		{
			get { return _summary; }
			set
			{
				if (_summary == value) return;
				_summary = value;
				NotifyOfPropertyChange(() => ProfileSummary);
			}
		}

		/// <summary>
		/// The setter has no equality check, so each assignment re-raises the dependent
		/// HasValidationErrors and IsValidAndCollapsed notifications and refreshes the border
		/// colour; ValidateRecordProfile assigns it several times per pass.
		/// </summary>
		public bool IsValid 
		{
			get { return Entity.IsValid; }
			set 
			{
				Entity.IsValid = value;
				NotifyOfPropertyChange(() => IsValid);
				NotifyOfPropertyChange(() => HasValidationErrors);
				NotifyOfPropertyChange(() => IsValidAndCollapsed);
				UpdateBorderColor();
			}
		}

		public string ProfileError
		{
			get { return _profileError; }
			set
			{
				if (value == _profileError) return;
				_profileError = value;
				NotifyOfPropertyChange(() => ProfileError);
			}
		}

		#endregion
		
		/// <summary>
		/// Tier view models are built in ascending tier Index order and share this view model's
		/// event aggregator and repositories. The closing ValidateInput("Name") sets HasNameError
		/// and runs a first full validation, so IsValid, ProfileError and ProfileSummary hold
		/// values before any binding reads them.
		/// </summary>
		public RecordProfileViewModel(IEventAggregator eventAggregator,
			IRecordProfileRepository recordProfileRepository, 
			IChannelCounterRepository channelCounterRepository,
			IStorageRepository storageRepository,
			IFolderNamingRepository folderNamingRepository,
			IInterplayServerRepository interplayServerRepository,
			IFileAccelerationServerRepository fileAccelerationServerRepository,
			RecordProfile entity) 
			: base(eventAggregator, entity, recordProfileRepository, "Record Profile")
		{
			ChannelCounterRepository = channelCounterRepository;
			StorageRepository = storageRepository;
			FolderNamingRepository = folderNamingRepository;
			InterplayServerRepository = interplayServerRepository;
			FileAccelerationServerRepository = fileAccelerationServerRepository;

			TierCollection = new BindableCollection<ITierViewModel>();
			foreach (Tier tier in Entity.Tiers.OrderBy(x => x.Index))
			{
				TierCollection.Add(new TierViewModel(EventAggregator, (IRecordProfileRepository)EntityRepository, ChannelCounterRepository, StorageRepository, FolderNamingRepository, 
					InterplayServerRepository, FileAccelerationServerRepository, tier));
			}

			ValidateInput("Name");
		}

		public bool IsValidAndCollapsed
		{
			get { return _isCollapsed && IsValid; }
		}

		/// <summary>
		/// Raises IsValidAndCollapsed as well, because that getter combines this flag with IsValid.
		/// </summary>
		public bool IsCollapsed
		{
			get { return _isCollapsed; }
			set
			{
				if (value == _isCollapsed) return;
				_isCollapsed = value;
				NotifyOfPropertyChange(() => IsCollapsed);
				NotifyOfPropertyChange(() => IsValidAndCollapsed);
			}
		}

		public void ToggleIsCollapsed()
		{
			IsCollapsed = !IsCollapsed;
		}

		/// <summary>
		/// Delegates to Dispose(true), which unsubscribes from the event aggregator once.
		/// </summary>
		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Builds a new profile named "Copy of " plus the current name and copies every tier and
		/// target field by field. Storage, folder naming and server references are assigned as the
		/// same objects, not duplicated. Nothing is saved until the single AddEntity call at the
		/// end.
		/// </summary>
		public void CopyProfile()
		{
			RecordProfile newProfile = new RecordProfile();
			newProfile.Name = "Copy of " + Entity.Name;

			foreach (Tier tier in Entity.Tiers)
			{
				Tier newTier = new Tier();
				newTier.Name = tier.Name;
				newTier.Kind = tier.Kind;
				newTier.GopSize = tier.GopSize;
				newTier.Height = tier.Height;
				newTier.KindName = tier.KindName;
				newTier.RecordProfile = newProfile;
				// The Id is read before AddEntity, so it is whatever a new RecordProfile holds at
				// this point; the RecordProfile reference is set alongside it.
				newTier.RecordProfileId = newProfile.Id;
				newTier.VideoBitRate = tier.VideoBitRate;
				newTier.AudioBitRate = tier.AudioBitRate;
				newTier.VideoComponentDepth = tier.VideoComponentDepth;
				newTier.VideoEncodingProfile = tier.VideoEncodingProfile;
				newTier.Volume = tier.Volume;
				newTier.Width = tier.Width;
				newTier.Index = tier.Index;
				newTier.AudioMapping = tier.AudioMapping;

				foreach (Target target in tier.Targets)
				{
					Target newTarget = new Target();

					newTarget.Index = target.Index;
					newTarget.AafAppendPath = target.AafAppendPath;
					newTarget.AafFolderNaming = target.AafFolderNaming;
					newTarget.AafFolderNamingId = target.AafFolderNamingId;
					newTarget.AafInterplayServer = target.AafInterplayServer;
					newTarget.AafInterplayServerId = target.AafInterplayServerId;
					newTarget.AafStorage = target.AafStorage;
					newTarget.AafStorageId = target.AafStorageId;
					newTarget.AppendPath = target.AppendPath;
					newTarget.FileAccelerationAppendPath = target.FileAccelerationAppendPath;
					newTarget.FileAccelerationFolderNaming = target.FileAccelerationFolderNaming;
					newTarget.FileAccelerationFolderNamingId = target.FileAccelerationFolderNamingId;
					newTarget.FileAccelerationServer = target.FileAccelerationServer;
					newTarget.FileAccelerationServerId = target.FileAccelerationServerId;
					newTarget.IsAafAppendPathOnlySelected = target.IsAafAppendPathOnlySelected;
					newTarget.IsFileAccelerationAppendPathOnlySelected = target.IsFileAccelerationAppendPathOnlySelected;
					newTarget.IsGrowing = target.IsGrowing;
					newTarget.IsMandatory = target.IsMandatory;
					newTarget.IsStorageAppendPathOnlySelected = target.IsStorageAppendPathOnlySelected;
					newTarget.Livestream = target.Livestream;
					newTarget.MaxFrameChaseDuration = target.MaxFrameChaseDuration;
					newTarget.Name = target.Name;
					newTarget.Storage = target.Storage;
					newTarget.StorageFolderNaming = target.StorageFolderNaming;
					newTarget.StorageFolderNamingId = target.StorageFolderNamingId;
					newTarget.StorageId = target.StorageId;
					newTarget.TargetKind = target.TargetKind;
					newTarget.TargetKindName = target.TargetKindName;
					newTarget.UseAvidFilesDestinationToAafFiles = target.UseAvidFilesDestinationToAafFiles;
					newTarget.UseFileAcceleration = target.UseFileAcceleration;

					newTarget.Tier = newTier;
					// Like RecordProfileId above, the Id comes from a tier that has not yet been
					// added to the repository.
					newTarget.TierId = newTier.Id;

					newTier.Targets.Add(newTarget);
				}

				newProfile.Tiers.Add(newTier);
			}

			EntityRepository.AddEntity(newProfile);
		}

		/// <summary>
		/// Shifts the profiles between the old and new positions by one, then gives this profile
		/// the new index. Moving from 2 to 5 decrements the profiles at 3, 4 and 5 to 2, 3 and 4.
		/// Moving from 5 to 2 increments the profiles at 2, 3 and 4. The strict comparison against
		/// oldIndex keeps this profile out of the shifted set.
		/// </summary>
		public void MoveProfileToIndex(int newIndex)
		{
			if (newIndex == Entity.Index)
			{
				return;
			}

			int oldIndex = Entity.Index;

			if (newIndex > oldIndex) 
			{
				// Neighbours are saved one by one with UpdateEntity; this profile's own save
				// happens last through UpdateEntityOnDatabase.
				foreach (RecordProfile recordProfile in EntityRepository.GetEntities().Where(o => o.Index <= newIndex && o.Index > oldIndex).OrderByDescending(o => o.Index))
				{
					recordProfile.Index--;
					EntityRepository.UpdateEntity(recordProfile);
				}
			}
			else if (newIndex < oldIndex) 
			{
				foreach (RecordProfile recordProfile in EntityRepository.GetEntities().Where(o => o.Index >= newIndex && o.Index < oldIndex).OrderBy(o => o.Index))
				{
					recordProfile.Index++;
					EntityRepository.UpdateEntity(recordProfile);
				}
			}
			Entity.Index = newIndex;
			UpdateEntityOnDatabase();
		}

		/// <summary>
		/// The prompt shows the entity name, or an empty name if the entity is not an INamedEntity.
		/// Only a Yes answer deletes.
		/// </summary>
		public override void CanDelete()
		{
			var entityName = string.Empty;

			var namedEntity = Entity as INamedEntity;
			if (namedEntity != null)
				entityName = namedEntity.Name;

			var result = MessageBoxHelper.PromptDeleteEntity(EntityTypeName, entityName);

			if (result == MessageBoxResult.Yes)
			{
				// The finally block clears the wait cursor even if DeleteEntity throws.
				Mouse.OverrideCursor = Cursors.Wait;
				try
				{
					EntityRepository.DeleteEntity(Entity);
				}
				finally
				{
					Mouse.OverrideCursor = null;
				}
			}
		}

		/// <summary>
		/// A view model is added only when the new tier's Id is already in this profile's Tiers, so
		/// tiers added to other profiles are ignored.
		/// </summary>
		public Task HandleAsync(EntityAddedEvent<Tier> message, CancellationToken cancellationToken)
		{
			if (Entity.Tiers.Any(x => x.Id == message.Entity.Id))
			{
				TierViewModel tier = new TierViewModel(EventAggregator, (IRecordProfileRepository)EntityRepository, ChannelCounterRepository, StorageRepository, FolderNamingRepository, InterplayServerRepository, FileAccelerationServerRepository, message.Entity);
				TierCollection.Add(tier);
				ValidateRecordProfile();
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// Deleting a folder naming, server or storage can leave targets without a required
		/// reference, so this handler and the next three simply revalidate.
		/// </summary>
		public Task HandleAsync(EntityDeletedEvent<FolderNaming> message, CancellationToken cancellationToken)
		{
			ValidateRecordProfile();
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityDeletedEvent<InterplayServer> message, CancellationToken cancellationToken)
		{
			ValidateRecordProfile();
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityDeletedEvent<FileAccelerationServer> message, CancellationToken cancellationToken)
		{
			ValidateRecordProfile();
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityDeletedEvent<Storage> message, CancellationToken cancellationToken)
		{
			ValidateRecordProfile();
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityDeletedEvent<Target> message, CancellationToken cancellationToken)
		{
			// Finds the profile that owns the deleted target's tier and stops unless it is this
			// profile.
			if (((IRecordProfileRepository)EntityRepository).GetRecordProfileForTier(message.Entity.TierId).Id != Entity.Id)
				return Task.CompletedTask;
			ValidateRecordProfile();
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityDeletedEvent<Tier> message, CancellationToken cancellationToken)
		{
			// Tiers that have no view model here give null and are ignored. A match is disposed
			// before it is removed from the collection.
			var viewModel = TierCollection.FirstOrDefault(x => x.Tier.Id == message.Entity.Id);
			if (viewModel == null) 
				return Task.CompletedTask;
			viewModel.Dispose();
			TierCollection.Remove(viewModel);
			ValidateRecordProfile();
			return Task.CompletedTask;
		}

		public BindableCollection<ITierViewModel> TierCollection
		{
			get { return _tierCollection; }
			// The setter is private, and only the constructor assigns the collection.
			private set
			{
				if (Equals(value, _tierCollection)) return;
				_tierCollection = value;
				NotifyOfPropertyChange(() => TierCollection);
			}
		}

		public void AddNewTier()
		{
			// New tiers start as the H264 Web Proxy codec. The view model is not added here;
			// Handle(EntityAddedEvent<Tier>) adds it.
			Tier tier = new Tier { Kind = MEncodingKind.EncodingKind_H264Streaming, KindName = MEncodingKind.EncodingKind_H264Streaming.ToFriendlyString() };
			((IRecordProfileRepository)EntityRepository).AddTierToRecordProfile(Entity, tier);
		}

		protected override void ValidateEntity()
		{
			// An empty property name asks the view to refresh every binding on this view model.
			NotifyOfPropertyChange(string.Empty);
		}

		protected override bool HasEntityViewModelErrors()
		{
			return !IsValid || HasNameError;
		}

		/// <summary>
		/// Only "Name" updates HasNameError. Every column triggers a full profile validation, and
		/// the method returns the name error text or an empty string.
		/// </summary>
		protected override string ValidateInput(string columnName)
		{
			var error = string.Empty;

			if (columnName == "Name")
			{
				HasNameError = GetNameError(ref error);
			}

			ValidateRecordProfile();

			return error;
		}

		/// <summary>
		/// Builds text like "A (X, Y) &amp; B () " for tier A with targets X and Y and tier B with
		/// none. A space is added before a target unless it directly follows "(", each target ends
		/// in a comma, and the trailing comma is removed before ") ". Last() is always called on
		/// non-empty text, because "(" is appended first.
		/// </summary>
		private void generateSummary()
		{
			string summary = string.Empty;

			foreach (Tier tier in Entity.Tiers)
			{
				if (summary.Length > 0)
				{
					summary += "& ";
				}
				summary += tier.Name + " (";
				foreach (Target target in tier.Targets)
				{
					if (summary.Last() != '(')
					{
						summary += " ";
					}
					summary += target.Name + ",";
				}
				if (summary.Last() == ',')
				{
					summary = summary.Remove(summary.Length - 1, 1);
				}
				summary += ") ";
			}
			ProfileSummary = summary;
		}

		/// <summary>
		/// Resets to valid, then runs the checks in order. Each failing check sets IsValid false
		/// and overwrites ProfileError, so the message shown comes from the last failing check
		/// while any failure marks the profile invalid. A profile with no tiers fails only the
		/// first check, since the later ones iterate the tiers.
		/// </summary>
		private void ValidateRecordProfile()
		{
			IsValid = true;
			Changed = true;
			ProfileError = "";
			generateSummary();

			if (!Entity.Tiers.Any())
			{
				IsValid = false;
				ProfileError = "Please add a Tier";
			}

			Tier firstTier = GetFirstTierWithoutTargets();
			if (firstTier != null)
			{
				IsValid = false;
				ProfileError = "Please add a Record Destination for Tier with codec " + firstTier.KindName;
			}

			if (AnyAvidTargetWithoutSelectedAafAppendPathType())
			{
				IsValid = false;
				ProfileError = "Please select an AAF Folder Naming or Append Path Only for Avid Record Destination";
			}

			Target firstTargetWithoutSelectedStorageAppendPathType = GetFirstTargetWithoutSelectedStorageAppendPathType();
			if (firstTargetWithoutSelectedStorageAppendPathType != null)
			{
				IsValid = false;
				ProfileError = "Please select a Folder Naming or Append Path Only for Record Destination " + firstTargetWithoutSelectedStorageAppendPathType.TargetKindName;
			}

			if (AnyAvidTargetWithoutAafStorage())
			{
				IsValid = false;
				ProfileError = "Please select Storage or Interplay Server for Avid Record Destination";
			}

			Target fistTargetWithoutStorage = GetFirstMissingStorageFromAnyTarget();
			if (fistTargetWithoutStorage != null)
			{
				IsValid = false;
				ProfileError = "Please select a Storage for Record Destination " + fistTargetWithoutStorage.TargetKindName;
			}

			if (IsPublishingPointEmpty())
			{
				IsValid = false;
				ProfileError = "Please fill Publishing Point for Record Destination LiveStream";
			}
		}

		/// <summary>
		/// An Avid OPAtom target fails only when it has no AAF storage, no AAF Interplay server and
		/// does not use the Avid files destination for AAF.
		/// </summary>
		private bool AnyAvidTargetWithoutAafStorage()
		{
			return Entity.Tiers.Any(x => x.Targets.Any(target => target.TargetKind == MTargetKind.TargetKind_AvidOPAtom && target.AafStorage == null && target.AafInterplayServer == null && !target.UseAvidFilesDestinationToAafFiles));
		}

        private bool IsPublishingPointEmpty()
        {
            // LiveStream targets are recognised by their kind name string; a null or empty
            // publishing point fails.
            return Entity.Tiers.Any(x => x.Targets.Any(target => target.TargetKindName == "LiveStream" && String.IsNullOrEmpty(target.Livestream)));
        }

        /// <summary>
        /// Searches in tier order, then target order, and returns the first target with no storage;
        /// LiveStream targets are exempt.
        /// </summary>
        private Target GetFirstMissingStorageFromAnyTarget()
		{
			foreach (Tier tier in Entity.Tiers)
			{
				foreach (Target target in tier.Targets)
				{
					if (target.Storage == null && target.TargetKindName != "LiveStream") 
					{
						return target;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// A target passes with either the append-path-only flag or a storage folder naming;
		/// LiveStream targets are exempt.
		/// </summary>
		private Target GetFirstTargetWithoutSelectedStorageAppendPathType()
		{
			foreach (Tier tier in Entity.Tiers)
			{
				foreach (Target target in tier.Targets)
				{
					if (!target.IsStorageAppendPathOnlySelected && target.StorageFolderNaming == null && target.TargetKindName != "LiveStream")
					{
						return target;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// An Avid OPAtom target needs either an AAF folder naming or the AAF append-path-only
		/// flag.
		/// </summary>
		private bool AnyAvidTargetWithoutSelectedAafAppendPathType()
		{
			return Entity.Tiers.Any(tier => tier.Targets.Any(target => target.TargetKind == MTargetKind.TargetKind_AvidOPAtom && 
				!target.IsAafAppendPathOnlySelected && target.AafFolderNaming == null));
		}

		private Tier GetFirstTierWithoutTargets()
		{
			// Returns the first tier whose Targets collection is empty, or null if every tier has
			// a target.
			return Entity.Tiers.FirstOrDefault(x => !x.Targets.Any());
		}

		/// <summary>
		/// When disposing is false the unsubscribe is skipped, but the instance is still marked
		/// disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}

			if (disposing)
			{
				EventAggregator.Unsubscribe(this);
			}
			_disposed = true;
		}
	}
}
