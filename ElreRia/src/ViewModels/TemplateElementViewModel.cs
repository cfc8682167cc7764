/*
 * View model for one metadata element in a template. When IsEditable is set, each change to
 * FriendlyStringValue is written back to MetadataElement.Value and announced with
 * UpdatedTemplateElementEvent. DeleteTemplateElement publishes DeleteTemplateElementEvent.
 * MakeEditable and Lock toggle IsLocked, which picks the edit-box brush. BackgroundColor chooses
 * between that brush, the element's key-value colour and a default colour.
 */
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
	public class TemplateElementViewModel : Screen, IHaveMetadataElement
	{
		private string _friendlyStringValue;

		private bool _isEditable;
		/// <summary>
		/// The element starts locked, so the edit box shows DarkSlateGray until MakeEditable is
		/// called.
		/// </summary>
		private bool _locked = true;

		public Brush EditableBoxBackgroundColor
		{
			get
			{
				if (_locked)
				{
					return new SolidColorBrush(Colors.DarkSlateGray);
				}

				return new SolidColorBrush(Colors.Black);
			}
		} 

		public bool IsLocked
		{
			get { return _locked; }
			set
			{
				if (value == _locked) return;
				_locked = value;
				NotifyOfPropertyChange(()=> IsLocked);
				// EditableBoxBackgroundColor is computed from _locked, so bindings must be told it
				// changed as well.
				NotifyOfPropertyChange(() => EditableBoxBackgroundColor);
			}
		}

		public string DeleteTooltip
		{
			get { return string.Format("Delete {0} from Template", MetadataElement.MetadataType); }
		}

		
		public IEventAggregator EventAggregator { get; set; }
		
		public string FriendlyStringValue
		{
			get { return _friendlyStringValue; }
			set
			{
				if (value == _friendlyStringValue) return;
				_friendlyStringValue = value;

				// Only editable elements push the text back to the model and raise the update
				// event. Otherwise the change stays inside this view model.
				if (_isEditable)
				{
					MetadataElement.Value = _friendlyStringValue;
					EventAggregator.PublishOnUIThreadAsync(new UpdatedTemplateElementEvent(MetadataElement));
				}
				NotifyOfPropertyChange(()=> FriendlyStringValue);
			}
		}

		public bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				if (value == _isEditable) return;
				_isEditable = value;
				NotifyOfPropertyChange(()=> IsEditable);
			} 
		}

		public void MakeEditable()
		{
			IsLocked = false;
		}

		public void Lock()
		{
			IsLocked = true;
		}

		public Brush BackgroundColor
		{
			get
			{
				// The brush is chosen in priority order: editable first, then the element's own
				// key-value colour, then the default.
				if (IsEditable)
				{
					return EditableBoxBackgroundColor;
				}

				if (MetadataElement.KeyValueMetadata != null)
				{
					return new SolidColorBrush(ColorUtils.ConvertHexStringToColor(MetadataElement.KeyValueMetadata.BackgroundColor));
				}

				return new SolidColorBrush(ColorUtils.ConvertHexStringToColor(ColorUtils.DefaultMetadataBackgroundColor));
			}
		}

		public TemplateElementViewModel(IEventAggregator eventAggregator,IMetadataElement metadataElement, string friendlyStringValue, bool isEditable)
		{
			EventAggregator = eventAggregator;
			MetadataElement = metadataElement;
			// This runs before IsEditable is assigned, so _isEditable is still false here. As a
			// result, the initial value is neither written to MetadataElement nor published.
			FriendlyStringValue = friendlyStringValue;
			IsEditable = isEditable;
		}

		public IMetadataElement MetadataElement { get; set; }

		public void DeleteTemplateElement()
		{
			EventAggregator.PublishOnUIThreadAsync(new DeleteTemplateElementEvent(MetadataElement));
		}
	}
}
