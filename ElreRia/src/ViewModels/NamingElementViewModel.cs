/*
 * Represents one naming element, identified by a key, that the user can add to a template.
 * AddNamingElement publishes an AddNamingElementEvent carrying the element on the UI thread, for
 * subscribers of the event aggregator to handle.
 */
using System.Linq.Expressions;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
	public class NamingElementViewModel : Screen, INamingElementViewModel, IHaveNamingElement
	{
		private string _key;

		public NamingElementViewModel(IEventAggregator eventAggregator, string key, INamingElement namingElement)
		{
			EventAggregator = eventAggregator;
			Key = key;
			NamingElement = namingElement;
		}

		public INamingElement NamingElement { get; private set; }

		public string Tooltip
		{
			get { return string.Format("Add {0} to Template", Key); }
		}

		public string Key
		{
			get { return _key; }
			private set
			{
				if( value == _key )
				{
					return;
				}

				_key = value;
				NotifyOfPropertyChange(() => Key);
				// Tooltip is built from Key, so it has to be notified along with it.
				NotifyOfPropertyChange(() => Tooltip);
			}
		}

		public virtual string DragLabel
		{
			get { return Key; }
		}

		public IEventAggregator EventAggregator { get; private set; }

		public void AddNamingElement()
		{
			// The returned task is not awaited; the method returns as soon as publishing is
			// queued.
			EventAggregator.PublishOnUIThreadAsync(new AddNamingElementEvent(NamingElement));
		}

		/// <summary>
		/// Caliburn.Micro uses this as the guard for the AddNamingElement action; it always returns
		/// true, so the action stays enabled.
		/// </summary>
		public bool CanAddNamingElement
		{
			get { return true; }
		}
	}
}
