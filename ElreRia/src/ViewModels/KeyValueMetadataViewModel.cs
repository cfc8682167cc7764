/*
 * Edits one key/value metadata entry of a metadata profile. Setters for Value, BackgroundColor and
 * ShowInMainUi change the wrapped KeyValueMetadata first, then queue the matching repository
 * update on the UI thread. Counter-type entries also drive channel counters: changing the value or
 * calling ResetCounter can reset them after a Yes, and deleting the entry removes them. GetView
 * picks between a normal and a reorder view that are each created once and reused.
 */
using Caliburn.Micro;
using mResUILibrary.Helpers;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace ElreRia.ViewModels
{
	public class KeyValueMetadataViewModel : Screen, IKeyValueMetadataViewModel
	{
		private readonly MetadataProfile _metadataProfile;
		private readonly IMetadataProfileRepository _metadataProfileRepository;
		private KeyValueMetadata _keyValueMetadata;
		/// <summary>
		/// Both views are built with the view model and kept for its lifetime, so switching modes
		/// reuses the same instances.
		/// </summary>
		private readonly KeyValueMetadataView _normalModeView = new KeyValueMetadataView();
		private readonly ReorderKeyValueMetadataView _reorderModeView = new ReorderKeyValueMetadataView();

		public KeyValueMetadata KeyValueMetadata
		{
			get { return _keyValueMetadata; }
			set
			{
				if (Equals(value, _keyValueMetadata)) return;
				_keyValueMetadata = value;		
				NotifyOfPropertyChange(() => KeyValueMetadata);
			}
		}

        public IChannelCounterRepository ChannelCounterRepository { get; set; }
		public int MaxCharsMetadataValue => KeyValueMetadata.ValueMaxChars;

	    public string ValueTooltip => GetValueTooltip();

		public string ResetCounterTooltip => $"Reset {Name} to it's original value ({Value})";

		public bool IsUserMetadata => MetadataKey == MetadataType.UserCreated;

		public string Name => KeyValueMetadata.Name;

		public Brush BackgroundColorBrush => new SolidColorBrush(BackgroundColor);

	    public KeyValueMetadataViewModel(KeyValueMetadata keyValueMetadata, MetadataProfile metadataProfile, IMetadataProfileRepository metadataProfileRepository, IChannelCounterRepository channelCounterRepository)
		{
			_metadataProfile = metadataProfile;
			_metadataProfileRepository = metadataProfileRepository;

			KeyValueMetadata = keyValueMetadata;
		    ChannelCounterRepository = channelCounterRepository;
			AvailableBackgroundColors = ColorUtils.GetAvailableMetadataBackgroundColors();

			// Raises ShowInMainUi and queues a save of it once on creation, before any user
			// change.
			NotifyOfPropertyChange(() => ShowInMainUi);			
			UpdateShowOnMainUiOnDatabase();
		}

        /// <summary>
        /// Whatever column is asked for, the answer is the Value check, so any bound field reports
        /// the empty-value error.
        /// </summary>
        public string this[string columnName] => ValidateInputMetadataValue();

        public string Error => string.Empty;

        public Color BackgroundColor
        {
            get { return ColorUtils.ConvertHexStringToColor(KeyValueMetadata.BackgroundColor); }
            set
            {
                // Color.ToString() yields the "#AARRGGBB" text that is stored, so comparing
                // strings skips unchanged colours.
                if (value.ToString().Equals(KeyValueMetadata.BackgroundColor)) return;

                KeyValueMetadata.BackgroundColor = value.ToString();
                NotifyOfPropertyChange(() => BackgroundColor);
                NotifyOfPropertyChange(() => BackgroundColorBrush);
                UpdateBackgroundColorOnDatabase();
            }
        }

        public Guid Id => KeyValueMetadata.Id;

        public string Value
		{
			get { return KeyValueMetadata.Value; }
			set
			{
				if (value == KeyValueMetadata.Value) return;

				KeyValueMetadata.Value = value;

				// For a counter, the reset prompt comes after the new value is stored, so a Yes
				// resets the channel counters to start from the new value.
				if (IsCounterType)
					AskToResetCounter();
				NotifyOfPropertyChange(() => Value);
				NotifyOfPropertyChange(() => ValueTooltip);
				NotifyOfPropertyChange(() => ResetCounterTooltip);
				UpdateValueOnDatabase();
			}
		}		

	    public MetadataType MetadataKey => KeyValueMetadata.MetadataType;

	    public MetadataValueType MetadataValueType => KeyValueMetadata.MetadataValueType;

	    public bool ShowInMainUi
		{
			get { return !KeyValueMetadata.IsReadOnly;}
			set
			{
				// ShowInMainUi is the inverse of IsReadOnly, so a value unequal to IsReadOnly
				// means nothing would change; e.g. with IsReadOnly false the entry is already
				// shown, and setting true returns here.
				if (value != KeyValueMetadata.IsReadOnly) return;

				KeyValueMetadata.IsReadOnly = !value;
				NotifyOfPropertyChange(() => ShowInMainUi);
				UpdateShowOnMainUiOnDatabase();
			}
		}

		public bool IsCounterType => MetadataValueType == MetadataValueType.Counter;

	    public ObservableCollection<ColorItem> AvailableBackgroundColors { get; private set; }

		public override object GetView(object context = null)
		{
            // Only a context whose text matches NormalMode selects the normal view; null or any
            // other context gives the reorder view.
            if (context != null && context.ToString() == MetadataProfileMode.NormalMode.ToString())
				return _normalModeView;

		    return _reorderModeView;
		}		

		public void ResetCounter()
		{
            PromptResetCounter("Do you want to reset all channel counters using this Metadata Counter '{0}' ?\n\nIt will affect Clip Namings and Folder Namings.");
		}

		public void CanDelete()
		{
			var messageBoxResult = MessageBoxHelper.ShowYesNoCancel(
				$"Do you want to delete User Metadata {Name}?\n\nAny Clip Naming or Folder Naming using this Metadata element, will have it removed from the Template", MessageBoxImage.Hand);
			// No and Cancel both leave the entry untouched.
			if (messageBoxResult == MessageBoxResult.Yes)
			{
				// First requires the entry to be in the profile's collection; the instance found
				// there is the one removed and deleted.
				var keyValueMetadata = _metadataProfile.MetadataCollection.First(x => x.Id == KeyValueMetadata.Id);
				// Channel counters tied to a counter entry are deleted before the entry itself.
				if (MetadataValueType == MetadataValueType.Counter)
					RemoveAllCountersAssociatedWith(keyValueMetadata);
				_metadataProfile.MetadataCollection.Remove(keyValueMetadata);
                _metadataProfileRepository.DeleteKeyValueMetadata(_metadataProfile, keyValueMetadata);
			}
		}

        private void PromptResetCounter(string message)
        {
            var format = $"{message}";
            // The message carries a {0} placeholder that is filled with the metadata name.
            var messageBoxText = string.Format(format, Name);
            var messageBoxResult = MessageBoxHelper.ShowYesNoCancel(messageBoxText, MessageBoxImage.Warning);
            if (messageBoxResult == MessageBoxResult.Yes)
                ChannelCounterRepository.ResetAllChannelCounterFor(KeyValueMetadata);
        }

	    private void AskToResetCounter()
        {
            PromptResetCounter("You are changing a Metadata Counter value.\n\nDo you also want to reset all channel counters using this Metadata Counter '{0}'?\n\nIt will affect Clip Namings and Folder Namings.");
        }

	    private void RemoveAllCountersAssociatedWith(KeyValueMetadata keyValueMetadata)
	    {
            ChannelCounterRepository.DeleteAllChannelCountersFor(keyValueMetadata);
	    }

	    private void UpdateValueOnDatabase()
        {
            // BeginOnUIThread queues the save and returns at once, so the setter does not wait for
            // the repository.
            Execute.BeginOnUIThread(() => _metadataProfileRepository.UpdateMetadataValueAndAllNamingElements(_metadataProfile, KeyValueMetadata));
        }

		private void UpdateShowOnMainUiOnDatabase()
		{
            Execute.BeginOnUIThread(() => _metadataProfileRepository.UpdateShowOnMainUi(_metadataProfile, KeyValueMetadata));
		}

		private void UpdateBackgroundColorOnDatabase()
		{
            Execute.BeginOnUIThread(() => _metadataProfileRepository.UpdateBackgroundColor(KeyValueMetadata));
		}

		private string GetValueTooltip()
		{
		    return MetadataTooltipHelper.GetMetadataValueTooltip(KeyValueMetadata);
		}

		private string ValidateInputMetadataValue()
		{
			var errorMessage = string.Empty;

			// Null and empty both fail; whitespace alone passes.
			if (string.IsNullOrEmpty(Value))
				errorMessage = "Please fill Value";

			return errorMessage;
		}
	}
}
