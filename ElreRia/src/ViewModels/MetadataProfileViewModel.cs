/*
 * Presents one metadata profile's key/value metadata as a list of row view models, and lets the
 * user add user-created metadata and reorder rows by drag and drop. The list is built from the
 * repository, leaving out Date entries, and then kept in sync by event aggregator messages:
 * additions append, deletions remove and renumber, property changes re-raise notifications on the
 * matching row, and a profile update rebuilds the whole list. Reordering moves a row and then
 * rewrites every Index to match its position, saving the profile only when an Index changed.
 * Name/value validation runs through ValidateInput and sets the two error flags that gate
 * CanAddNewUserMetadata. Dispose unsubscribes from the event aggregator.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;
using MediaColor = System.Windows.Media.Color;
using Resources = ElreRia.Properties.Resources;
using IDropTarget = mResUILibrary.IDropTarget;
using IDropInfo = mResUILibrary.IDropInfo;
using DropTargetAdorners = mResUILibrary.DropTargetAdorners;
using DragDropEffects = System.Windows.DragDropEffects;
using ColorItem = Xceed.Wpf.Toolkit.ColorItem;

#endregion

namespace ElreRia.ViewModels
{
	public class MetadataProfileViewModel :
		EntityViewModel<MetadataProfile>, IMetadataProfileViewModel,
		IHandle<EntityUpdatedEvent<MetadataProfile>>,
		IHandle<EntityAddedEvent<KeyValueMetadata>>,
		IHandle<EntityPropertyChanged<KeyValueMetadata>>,
		IHandle<EntityDeletedEvent<KeyValueMetadata>>,
		IHandle<SettingsIsActiveEvent>,
		IDropTarget
	{
		#region private fields

		/// <summary>
		/// Lets Dispose(bool) run its unsubscribe step only once, however often Dispose is called.
		/// </summary>
		private bool _disposed;
		private bool _isInReorderMode;
		/// <summary>
		/// Starts true and is put back to true after each add; AddNewUserMetadata saves it
		/// inverted, as IsReadOnly.
		/// </summary>
		private bool _userMetadataIsShowInMainUi = true;
		private MediaColor _userMetadataBackgroundColor;
		private string _userMetadataName;
		private bool _userMetadataNameError;
		private string _userMetadataValue;
		private bool _userMetadataValueError;
		private MetadataValueType _userMetadataValueType;

		#endregion

		#region public properties

		public string ToggleReorderModeButtonText
		{
			get { return IsInReorderMode ? @"Close Reorder mode" : @"Reorder Metadata"; }
		}

		public IChannelCounterRepository ChannelCounterRepository { get; set; }

		public IClipnamingRepository ClipnamingRepository { get; set; }

		public bool IsUserMetadataCounter
		{
			get { return UserMetadataValueType == MetadataValueType.Counter; }
		}

		public bool UserMetadataValueError
		{
			get { return _userMetadataValueError; }
			// Each error setter raises both error flags and CanAddNewUserMetadata, so a binding to
			// either flag and the add guard refresh together.
			set
			{
				if (value == _userMetadataValueError)
					return;
				_userMetadataValueError = value;
				NotifyOfPropertyChange(() => UserMetadataNameError);
				NotifyOfPropertyChange(() => UserMetadataValueError);
				NotifyOfPropertyChange(() => CanAddNewUserMetadata);
			}
		}

		public bool UserMetadataNameError
		{
			get { return _userMetadataNameError; }
			set
			{
				if (value == _userMetadataNameError)
					return;
				_userMetadataNameError = value;
				NotifyOfPropertyChange(() => UserMetadataNameError);
				NotifyOfPropertyChange(() => UserMetadataValueError);
				NotifyOfPropertyChange(() => CanAddNewUserMetadata);
			}
		}

		/// <summary>
		/// Caliburn.Micro binds this as the guard of AddNewUserMetadata through the Can prefix
		/// convention, so adding is disabled while either error flag is set.
		/// </summary>
		public bool CanAddNewUserMetadata
		{
			get { return !UserMetadataValueError && !UserMetadataNameError; }
		}

		public IChannelManagerMetadataProfileViewModel ChannelManagerMetadataProfileViewModel
		{
			get; private set;
		}

		public double MetadataProfileMainUiWidth
		{
			// Has no backing field; every read asks the IoC container for the channel manager view
			// model.
			get { return UpdateMetadataProfileMainUiWidth(); }
		}

		public double MetadataProfileMainUiHeight
		{
			get { return UpdateMetadataProfileMainUiHeight(); }
		}

		#endregion

		#region constructor

		public MetadataProfileViewModel(
			IEventAggregator eventAggregator,
			IMetadataProfileRepository metadataProfileRepository,
			IChannelCounterRepository channelCounterRepository,
			IClipnamingRepository clipnamingRepository,
			MetadataProfile entity)
			: base(eventAggregator, entity, metadataProfileRepository, Resources.MetadataProfileSettings_Name)
		{
			ChannelCounterRepository = channelCounterRepository;
			ClipnamingRepository = clipnamingRepository;
			UserMetadataValueTypes = new BindableCollection<MetadataValueType>(Enum.GetValues(typeof(MetadataValueType)).Cast<MetadataValueType>());
			KeyValueMetadataCollection = new BindableCollection<KeyValueMetadataViewModel>();
			// The collection must exist before this call, because CreateKeyValueMetadataCollection
			// clears it and then fills it.
			CreateKeyValueMetadataCollection();
			AvailableBackgroundColors = ColorUtils.GetAvailableMetadataBackgroundColors();
			// ReSharper disable once PossibleNullReferenceException
			UserMetadataBackgroundColor = ColorUtils.ConvertHexStringToColor(ColorUtils.DefaultMetadataBackgroundColor);

			IsSelected = true;

			// Shares this view model's event aggregator, repository and counter repository;
			// UpdateMetadataProfileMainUiHeight reads its collection.
			ChannelManagerMetadataProfileViewModel = new ChannelManagerMetadataProfileViewModel(
				EventAggregator,
				(IMetadataProfileRepository)EntityRepository,
				ChannelCounterRepository,
				false);
		}

		#endregion

		#region public methods

		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only a valid move gets the insert adorner and the Move effect. Any other case returns
		/// early and leaves dropInfo as it was.
		/// </summary>
		public void DragOver(IDropInfo dropInfo)
		{
			IKeyValueMetadataViewModel dragged = dropInfo.Data as IKeyValueMetadataViewModel;
			if (dragged == null)
				return;

			// Uses KeyValueMetadata.Index as the row's position, which holds because
			// ReorderKeyValueMetadataIndexes renumbers after every move and delete. Dropping below
			// the row counts one slot too high, because the row leaves its own slot. Example with
			// four rows: the row at 1 dropped at InsertIndex 3 targets 2, and at InsertIndex 4 it
			// targets 3.
			int dragTargetIndex = dropInfo.InsertIndex;
			if (dropInfo.InsertIndex > dragged.KeyValueMetadata.Index)
				dragTargetIndex--;
			if (dragTargetIndex >= KeyValueMetadataCollection.Count)
				dragTargetIndex = KeyValueMetadataCollection.Count - 1; // snap to last position
			if (dragged.KeyValueMetadata.Index == dragTargetIndex)
				return;

			dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
			dropInfo.Effects = DragDropEffects.Move;
		}

		public void Drop(IDropInfo dropInfo)
		{
			IKeyValueMetadataViewModel droppedKeyValueMetadataViewModel = dropInfo.Data as IKeyValueMetadataViewModel;
			if (droppedKeyValueMetadataViewModel != null)
			{
				DropKeyValueMetadata(dropInfo, droppedKeyValueMetadataViewModel);
			}
		}

		public override void CanDelete()
		{
		}

		public Task HandleAsync(EntityAddedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
		{
			// Does the add on the UI thread because the collection is bound to the view; the
			// returned task completes before the add has run.
			Execute.BeginOnUIThread(() =>
				{
					KeyValueMetadataCollection.Add(CreateKeyValueMetadataViewModel(message.Entity));
				});
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityDeletedEvent<KeyValueMetadata> message, CancellationToken cancellationToken)
		{
			Execute.BeginOnUIThread(() =>
				{
					KeyValueMetadataViewModel deletedKeyValueMetadataViewModel =
						KeyValueMetadataCollection.FirstOrDefault(x => x.Id == message.Entity.Id);

					if (deletedKeyValueMetadataViewModel == null)
						return;

					KeyValueMetadataCollection.Remove(deletedKeyValueMetadataViewModel);

					// Closes the gap the removed row leaves, so indexes stay contiguous from 0.
					ReorderKeyValueMetadataIndexes();
				});
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityPropertyChanged<KeyValueMetadata> message, CancellationToken cancellationToken)
		{
			Execute.BeginOnUIThread(() =>
				{
					// Turns the changed entity property into the names of the row view model
					// properties that depend on it; any other property name raises nothing.
					if (message.PropertyName == "BackgroundColor")
					{
						RefreshMetadataPropertyInBindableCollection(message.Entity, new[] { "BackgroundColorBrush" });
					}
					else if (message.PropertyName == "Value")
					{
						RefreshMetadataPropertyInBindableCollection(message.Entity, new[] { "Value", "ValueTooltip", "ResetCounterTooltip" });
					}
					else if (message.PropertyName == "IsReadOnly")
					{
						RefreshMetadataPropertyInBindableCollection(message.Entity, new[] { "ShowInMainUi" });
					}
				});
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityUpdatedEvent<MetadataProfile> message, CancellationToken cancellationToken)
		{
			// Rebuilds the whole list, so row view models held elsewhere from before the update no
			// longer belong to it.
			Execute.BeginOnUIThread(CreateKeyValueMetadataCollection);
			return Task.CompletedTask;
		}

		public Task HandleAsync(SettingsIsActiveEvent message, CancellationToken cancellationToken)
		{
			// Runs on the caller's thread; it only makes bindings read the computed size
			// properties again.
			NotifyOfPropertyChange(() => MetadataProfileMainUiWidth);
			NotifyOfPropertyChange(() => MetadataProfileMainUiHeight);
			return Task.CompletedTask;
		}

		public bool UserMetadataIsShowInMainUi
		{
			get { return _userMetadataIsShowInMainUi; }
			set
			{
				if (value == _userMetadataIsShowInMainUi)
					return;
				_userMetadataIsShowInMainUi = value;
				NotifyOfPropertyChange(() => UserMetadataIsShowInMainUi);
			}
		}

		public bool IsInReorderMode
		{
			get { return _isInReorderMode; }
			set
			{
				if (value == _isInReorderMode)
					return;

				_isInReorderMode = value;

				NotifyOfPropertyChange(() => IsInReorderMode);
				NotifyOfPropertyChange(() => ToggleReorderModeButtonText);

				// Sizes are refreshed only when reorder mode is entered, not when it is left.
				if (IsInReorderMode)
				{
					NotifyOfPropertyChange(() => MetadataProfileMainUiWidth);
					NotifyOfPropertyChange(() => MetadataProfileMainUiHeight);
				}
			}
		}

		public BindableCollection<KeyValueMetadataViewModel> KeyValueMetadataCollection
		{
			get; private set;
		}

		public BindableCollection<MetadataValueType> UserMetadataValueTypes { get; set; }

		public MetadataValueType UserMetadataValueType
		{
			get { return _userMetadataValueType; }
			set
			{
				if (value == _userMetadataValueType)
					return;
				_userMetadataValueType = value;
				NotifyOfPropertyChange(() => UserMetadataValueType);
				NotifyOfPropertyChange(() => IsUserMetadataCounter);
				NotifyOfPropertyChange(() => MaxCharsMetadataValue);
				// EvaluateUserMetadataType runs after these notifications and may set
				// UserMetadataValue to "0" for counters, which raises its own notification.
				NotifyOfPropertyChange(() => UserMetadataValue);

				EvaluateUserMetadataType();
			}
		}

		public string UserMetadataName
		{
			get { return _userMetadataName; }
			set
			{
				// Has no equality check, so every set raises notifications even when the value is
				// the same.
				_userMetadataName = value;

				NotifyOfPropertyChange(() => UserMetadataName);
				NotifyOfPropertyChange(() => MaxCharsMetadataValue);
			}
		}

		public string UserMetadataValue
		{
			get { return _userMetadataValue; }
			set
			{
				_userMetadataValue = value;
				NotifyOfPropertyChange(() => UserMetadataValue);
			}
		}

		public int MaxCharsMetadataValue
		{
			get
			{
				// Counters get a limit of 2 and all other types get 0.
				int result = !IsUserMetadataCounter ?
					0 :
					2;
				return result;
			}
		}

		public ObservableCollection<ColorItem> AvailableBackgroundColors { get; private set; }

		public MediaColor UserMetadataBackgroundColor
		{
			get { return _userMetadataBackgroundColor; }
			set
			{
				// Color is a struct, so Equals compares the channel values and setting the same
				// color raises nothing.
				if (value.Equals(_userMetadataBackgroundColor))
					return;
				_userMetadataBackgroundColor = value;
				NotifyOfPropertyChange(() => UserMetadataBackgroundColor);
			}
		}

		#endregion

		#region protected methods

		protected override bool HasEntityViewModelErrors()
		{
			return false;
		}

		/// <summary>
		/// Only the two user input fields are validated; an empty result for any other column means
		/// it has no error.
		/// </summary>
		protected override string ValidateInput(string columnName)
		{
			string result = string.Empty;

			if (columnName == "UserMetadataValue" || columnName == "UserMetadataName")
				result = ValidateUserMetadata(result);

			return result;
		}

		#endregion

		#region command methods

		public void ToggleReorderMode()
		{
			IsInReorderMode = !IsInReorderMode;
		}

		/// <summary>
		/// Index is the repository's highest index plus one, so the new row sorts last. New
		/// counters also get their channel counters initialized. Name, value and the main UI flag
		/// are then reset, while the value type and color stay for the next entry.
		/// </summary>
		public void AddNewUserMetadata()
		{
			KeyValueMetadata newEntity = new KeyValueMetadata
				{
					IsReadOnly = !UserMetadataIsShowInMainUi,
					MetadataType = MetadataType.UserCreated,
					Value = UserMetadataValue,
					Name = UserMetadataName,
					MetadataValueType = UserMetadataValueType,
					ValueMaxChars = NamingHelper.GetValueMaxChars(MetadataType.UserCreated, UserMetadataValueType),
					BackgroundColor = UserMetadataBackgroundColor.ToString(),
					// user created metadata should always be added at the end
					Index = ((IMetadataProfileRepository)EntityRepository).GetKeyValueMetadataHighestIndex() + 1
				};
			((IMetadataProfileRepository)EntityRepository).AddKeyValueMetadata(Entity, newEntity);

			if (newEntity.MetadataValueType == MetadataValueType.Counter)
				ChannelCounterRepository.InitializeAllChannelCounters(newEntity);

			RestoreDefaultValuesForUserMetadataFields();
		}


		#endregion

		#region private methods

		/// <summary>
		/// Stops at the first row whose Id matches; with no match, nothing is raised.
		/// </summary>
		private void RefreshMetadataPropertyInBindableCollection(KeyValueMetadata entity, string[] propertyNameArray)
		{
			foreach (var kvm in KeyValueMetadataCollection)
			{
				if (kvm.KeyValueMetadata.Id != entity.Id)
					continue;

				foreach (var name in propertyNameArray)
				{
					kvm.NotifyOfPropertyChange(name);
				}
				break;
			}
		}

		private double UpdateMetadataProfileMainUiWidth()
		{
			IChannelManagerViewModel viewModel = IoC.Get<IChannelManagerViewModel>();
			return viewModel.MainUiMetadataProfileWidth;
		}

		private double UpdateMetadataProfileMainUiHeight()
		{
			// Reports zero height while the channel manager's profile collection is empty.
			if (!ChannelManagerMetadataProfileViewModel.KeyValueMetadataCollection.Any())
				return 0;

			IChannelManagerViewModel viewModel = IoC.Get<IChannelManagerViewModel>();
			return viewModel.MainUiMetadataProfileHeight;
		}

		private void DropKeyValueMetadata(IDropInfo dropInfo, IKeyValueMetadataViewModel droppedKeyValueMetadataViewModel)
		{
			int dragTargetIndex = dropInfo.InsertIndex;
			if (dropInfo.InsertIndex > droppedKeyValueMetadataViewModel.KeyValueMetadata.Index)
				dragTargetIndex--;
			if (dragTargetIndex >= KeyValueMetadataCollection.Count)
				dragTargetIndex = KeyValueMetadataCollection.Count - 1; // snap to last position
			if (droppedKeyValueMetadataViewModel.KeyValueMetadata.Index == dragTargetIndex)
				return;

			// Moves the row from its current Index to the target. Renumbering then keeps the Index
			// values in line with the new order.
			KeyValueMetadataCollection.Move(droppedKeyValueMetadataViewModel.KeyValueMetadata.Index, dragTargetIndex);
			ReorderKeyValueMetadataIndexes();
		}

		/// <summary>
		/// Example: after the row at 1 is deleted, the indexes 0, 2, 3 become 0, 1, 2. Two rows
		/// change, and the whole profile is saved in one UpdateEntity call; with no change, nothing
		/// is saved.
		/// </summary>
		private void ReorderKeyValueMetadataIndexes()
		{
			int index = 0;
			bool indexesHaveChanged = false;

			foreach (KeyValueMetadataViewModel keyValueMetadataViewModel in KeyValueMetadataCollection)
			{
				if (keyValueMetadataViewModel.KeyValueMetadata.Index != index)
				{
					keyValueMetadataViewModel.KeyValueMetadata.Index = index;
					indexesHaveChanged = true;
				}
				index++;
			}

			if (indexesHaveChanged)
				EntityRepository.UpdateEntity(Entity);
		}


		private void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			// Unsubscribes only on the explicit Dispose path, so the view model stops getting
			// aggregator messages.
			if (disposing)
				EventAggregator.Unsubscribe(this);

			_disposed = true;
		}

		private void EvaluateUserMetadataType()
		{
			if (!IsUserMetadataCounter)
				return;

			// When the type becomes Counter, an empty value or one TwoNumbersRegex rejects is
			// replaced with "0". For example, "abc" becomes "0".
			if (string.IsNullOrEmpty(UserMetadataValue) || !InputValidationHelper.TwoNumbersRegex.IsMatch(UserMetadataValue))
				UserMetadataValue = "0";
		}

		private void RestoreDefaultValuesForUserMetadataFields()
		{
			// Setting the name to empty raises change notifications, so validation runs again for
			// the blank form.
			UserMetadataValue = string.Empty;
			UserMetadataName = string.Empty;
			UserMetadataIsShowInMainUi = true;
		}

		private string ValidateUserMetadata(string currentError)
		{
			// reset possible errors
			UserMetadataNameError = false;
			UserMetadataValueError = false;

			// When both fields are empty, the name error flag is set without a message, so the add
			// is disabled but no error text shows.
			if (string.IsNullOrEmpty(UserMetadataValue) && string.IsNullOrEmpty(UserMetadataName))
			{
				// this is ok, no need to throw an error until either one is filled.
				UserMetadataNameError = true;
			}
			else if (string.IsNullOrEmpty(UserMetadataName) && !string.IsNullOrEmpty(UserMetadataValue))
			{
				currentError = "Please fill Name";
				UserMetadataNameError = true;
			}
			else if (Entity.MetadataCollection.Any(x => string.Equals(x.Name, UserMetadataName, StringComparison.CurrentCultureIgnoreCase)))
			{
				currentError = "Metadata Name already exists";
				UserMetadataNameError = true;
			}
			else if ((IsUserMetadataCounter || UserMetadataValueType == MetadataValueType.Fixed) && string.IsNullOrEmpty(UserMetadataValue) && !string.IsNullOrEmpty(UserMetadataName))
			{
				UserMetadataValueError = true;
				currentError = "Please fill Value";
			}
			else if (!string.IsNullOrEmpty(UserMetadataValue) && !string.IsNullOrEmpty(UserMetadataName))
			{
				// The out parameter replaces currentError, and it is empty when the value is
				// valid.
				UserMetadataValueError = !IsUserMetadataValueValid(out currentError);
			}

			return currentError;
		}

		private bool IsUserMetadataValueValid(out string error)
		{
			bool result = true;
			error = string.Empty;

			// Only counters have their value checked, so every other type counts as valid here.
			if (IsUserMetadataCounter)
			{
				result = InputValidationHelper.TwoNumbersRegex.IsMatch(UserMetadataValue);
				if (!result)
					error = "Must be 1 or 2 digits";
			}

			return result;
		}

		private void CreateKeyValueMetadataCollection()
		{
			// Clears the list before refilling it, so a rebuild never duplicates rows.
			KeyValueMetadataCollection.Clear();
			foreach (var keyValueMetadata in ((IMetadataProfileRepository)EntityRepository).GetKeyValueMetadataEntities())
			{
				// date metadata can't be changed by user.
				if (keyValueMetadata.MetadataType == MetadataType.Date)
					continue;

				KeyValueMetadataCollection.Add(CreateKeyValueMetadataViewModel(keyValueMetadata));
			}
		}

		/// <summary>
		/// Each row gets the owning profile and both repositories along with its entity.
		/// </summary>
		private KeyValueMetadataViewModel CreateKeyValueMetadataViewModel(KeyValueMetadata keyValueMetadata)
		{
			return new KeyValueMetadataViewModel(
				keyValueMetadata,
				Entity,
				(IMetadataProfileRepository)EntityRepository,
				ChannelCounterRepository);
		}

		#endregion

	}
}
