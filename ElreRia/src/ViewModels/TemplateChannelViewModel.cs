/*
 * View model for one channel row in a group. It exposes the wrapped IChannel, a lock flag, a
 * default background brush and a delete tooltip. It asks for its own removal by publishing
 * DeleteChannelElementEvent on the UI thread through the injected event aggregator. Equality and
 * hashing go by the channel's Name alone.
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
	public class TemplateChannelViewModel : Screen, IHaveChannelElement
	{
		private bool _locked;

		public bool IsLocked
		{
			get { return _locked; }
			set
			{
				if (value == _locked) return;
				_locked = value;
				NotifyOfPropertyChange(()=> IsLocked);
			}
		}

		public string DeleteTooltip
		{
			get { return string.Format("Delete {0} from Group", ChannelElement.Name); }
		}

		
		public IEventAggregator EventAggregator { get; set; }
		
		public Brush BackgroundColor
		{
			// A new brush is built on each read of this property.
			get { return new SolidColorBrush(ColorUtils.ConvertHexStringToColor(ColorUtils.DefaultMetadataBackgroundColor)); }
		}

		public TemplateChannelViewModel(IEventAggregator eventAggregator, IChannel channelElement)
		{
			EventAggregator = eventAggregator;
			ChannelElement = channelElement;
		}

		public IChannel ChannelElement { get; set; }
		

		public void DeleteChannelElement()
		{
			EventAggregator.PublishOnUIThreadAsync(new DeleteChannelElementEvent(ChannelElement));
		}

		/// <summary>
		/// Two view models whose channels share a Name count as equal, even when they wrap
		/// different IChannel objects. A null ChannelElement on either side throws when Name is
		/// read.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			//if passed object is a reference to this object then always return true
			if (this == obj)
				return true;

			if (obj is TemplateChannelViewModel)
			{
				var other = (TemplateChannelViewModel)obj;
				return ChannelElement.Name == other.ChannelElement.Name;
			}

			return false;
		}

		public override int GetHashCode()
		{
			// This matches Equals: equal names give equal hashes, and the XOR with 7 keeps that
			// true.
			return ChannelElement.Name.GetHashCode() ^ 7;
		}
	}
}
