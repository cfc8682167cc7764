/*
 * Presents one key/value metadata naming element to the template editor: it reads and writes Value
 * and Separator directly on the wrapped naming element and derives tooltips, a background brush
 * and the drag label from it.
 */
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using System.Windows.Media;

namespace ElreRia.ViewModels
{
	public class KeyValueMetadataNamingElementViewModel : NamingElementViewModel, IKeyValueMetadataNamingElementViewModel
	{
		public string AddButtonTooltip => $"Add {Key} to Template";

		public string ValueTooltip => $"{NamingElement.Name} Metadata Value ({GetValueTooltip()})";

		public string Value
		{
			get { return NamingElement.Value; }
			set
			{
				if (value == NamingElement.Value) return;

				NamingElement.Value = value;
				NotifyOfPropertyChange(() => Value);
				// Changing the value can change whether the element may be added, so that guard is
				// re-read.
				NotifyOfPropertyChange(() => CanAddNamingElement);
			}
		}

		/// <summary>
		/// Builds a fresh brush from the metadata's stored hex colour on every read.
		/// </summary>
		public Brush BackgroundColor => new SolidColorBrush(ColorUtils.ConvertHexStringToColor(NamingElement.KeyValueMetadata.BackgroundColor));

        public KeyValueMetadataNamingElementViewModel(IEventAggregator eventAggregator, string key, INamingElement namingElement)
			: base(eventAggregator, key, namingElement)
		{
		    Separators = new BindableCollection<Separator>(new[] {Separator.None, Separator.Hyphen, Separator.Underscore, Separator.Dot});
		}

        public Separator Separator
        {
            get { return NamingElement.Separator; }
            set
            {
                if (value == NamingElement.Separator) return;

                NamingElement.Separator = value;
                NotifyOfPropertyChange(() => Separator);
            }

        }

        public BindableCollection<Separator> Separators { get; private set; }

        public bool IsFreeLabel => NamingElement.MetadataValueType == MetadataValueType.FreeLabel;

        /// <summary>
        /// Free labels drag as their bare value; other types join name, the separator's friendly
        /// string and value with no spaces added.
        /// </summary>
        public override string DragLabel => !IsFreeLabel ? $"{NamingElement.Name}{NamingElement.Separator.ToFriendlyString()}{NamingElement.Value}" : NamingElement.Value;

        private string GetValueTooltip()
		{
		    // Only Counter and Fixed have their own wording; every other value type reads as a
		    // free label.
		    switch (NamingElement.MetadataValueType)
		    {
                case MetadataValueType.Counter:
	                return "Counter Type";
                case MetadataValueType.Fixed:
			        return "Fixed Type";
                default:
			        return "Free Label Type";
		    }
		}
	}
}
