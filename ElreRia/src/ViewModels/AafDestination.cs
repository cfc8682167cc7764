/*
 * Turns either a storage or an Interplay server into one selectable destination. It carries a
 * change-notifying display name and the source's Id. Which constructor is used decides whether
 * IsInterplayServer is set.
 */
using ElreRia.Model;
using Caliburn.Micro;


namespace ElreRia.ViewModels
{
	public class AafDestination : PropertyChangedBase
	{
		private string _displayName;

		public string DisplayName
		{
			get { return _displayName; }
			set
			{
				if (value == _displayName) return;
				_displayName = value;
				NotifyOfPropertyChange(()=> DisplayName);
			} 
		}

		public bool IsInterplayServer { get; private set; }
		public System.Guid Id { get; private set; }

		public AafDestination(Storage storage)
		{
			DisplayName = storage.Name;
			Id = storage.Id;
		}

		public AafDestination(InterplayServer interplayServer)
		{
			// A server named X shows as "X (Interplay)", which marks it apart from storage
			// entries.
			DisplayName = interplayServer.Name + " (Interplay)";
			Id = interplayServer.Id;
			IsInterplayServer = true;
		}
	}
}
