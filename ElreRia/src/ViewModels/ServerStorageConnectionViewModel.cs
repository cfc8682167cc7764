/*
 * Presents one server-to-storage link in a Caliburn.Micro view. It wraps a shared
 * ServerStorageConnection entity and exposes its enabled flag and latest check result as bindable
 * properties, from which it picks a separator brush. Toggling AreConnected saves the entity
 * through the repository. UpdateConnectionStatus takes the result of an existence check, sets the
 * tooltip, and shows a notification when the success flag flips. The constructor subscribes to the
 * event aggregator, so Dispose is needed to unsubscribe.
 */
using System;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;

namespace ElreRia.ViewModels
{
	public class ServerStorageConnectionViewModel : Screen, IHandle<EntityUpdatedEvent<Server>>, IDisposable
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IServerStorageConnectionRepository _serverStorageConnectionRepository;
		private bool _disposed;
		private bool _isConnectionSuccessful;
		private string _tooltipText;

		/// <summary>
		/// The starting orange brush shows only until the brush update queued by the constructor
		/// runs.
		/// </summary>
		private SolidColorBrush _separatorColor = new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Orange[0], RecorderStateHelper.Orange[1], RecorderStateHelper.Orange[2]));

		public bool IsStorageDisconnectedOrNotMonitored
		{
			// When this is true the separator is gray and SendStorageConnectionNotification does
			// nothing.
			get { return !Storage.IsMonitored || !AreConnected; }
		}

		public SolidColorBrush SeparatorColor
		{
			get { return _separatorColor; }
			set
			{
				if (Equals(value, _separatorColor)) return;
				_separatorColor = value;
				NotifyOfPropertyChange(() => SeparatorColor);
			}
		}

		public IServer Server { get; }
		public IStorage Storage { get; }
		public ServerStorageConnection ServerStorageConnection { get; }

		public string ServerName
		{
			get { return Server.Name; }
		}

		public bool IsConnectionSuccessful
		{
			get { return _isConnectionSuccessful; }
			private set
			{
				if (value == _isConnectionSuccessful) return;
				_isConnectionSuccessful = value;
				NotifyOfPropertyChange(() => IsConnectionSuccessful);
				// This code runs only when the value really changes, so a notification appears
				// once per transition and not after every check.
				UpdateSeparatorColors();
				SendStorageConnectionNotification();
			}
		}

		public string TooltipText
		{
			get { return _tooltipText; }
			set
			{
				if (value == _tooltipText) return;
				_tooltipText = value;
				NotifyOfPropertyChange(() => TooltipText);
			}
		}

		public bool AreConnected
		{
			get { return ServerStorageConnection.AreConnected; }
			set
			{
				// The value is written into the shared entity and then saved. Turning the link off
				// forces IsConnectionSuccessful to false, and no warning follows because
				// AreConnected is already false.
				if (value == ServerStorageConnection.AreConnected) return;
				ServerStorageConnection.AreConnected = value;
				NotifyOfPropertyChange(() => AreConnected);
				NotifyOfPropertyChange(() => IsStorageDisconnectedOrNotMonitored);
				UpdateSeparatorColors();
				UpdateServerStorageConnection();
				if (!AreConnected)
					DisableConnection();
			}
		}

		public bool IsMresControllerServer
		{
			// The cast throws InvalidCastException if the IServer instance is not a Server.
			get { return SystemInfoHelper.IsMresControllerServerObject((Server) Server);  }
		}

		public ServerStorageConnectionViewModel(IServer server, IStorage storage, ServerStorageConnection serverStorageConnection, IServerStorageConnectionRepository serverStorageConnectionRepository, IEventAggregator eventAggregator)
		{
			_serverStorageConnectionRepository = serverStorageConnectionRepository;
			Server = server;
			Storage = storage;
			ServerStorageConnection = serverStorageConnection;

			_eventAggregator = eventAggregator;
			_eventAggregator.Subscribe(this);

			// On a new instance _isConnectionSuccessful is already false, so this changes nothing
			// and sends no notification.
			if (!AreConnected)
				DisableConnection();

			UpdateSeparatorColors();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public Task HandleAsync(EntityUpdatedEvent<Server> message, CancellationToken cancellationToken)
		{
			// Messages with a null entity or another server's Id are ignored; a match only asks
			// the view to read ServerName again.
			if (message.Entity != null && message.Entity.Id == Server.Id)
			{
				NotifyOfPropertyChange(() => ServerName);
			}
			return Task.CompletedTask;
		}

		public void UpdateConnectionStatus(StorageExistResult storageExistResult)
		{
			NotifyOfPropertyChange(() => IsStorageDisconnectedOrNotMonitored);

			// While the link is disabled, the check result is thrown away and the tooltip keeps
			// its old text.
			if (!AreConnected)
			{
				UpdateSeparatorColors();
				return;
			}

			// For example, false followed by a true result shows a success notification, and a
			// second true result shows nothing.
			IsConnectionSuccessful = storageExistResult.IsConnected;

			TooltipText = IsConnectionSuccessful
				? string.Format("'{0}' can connect to Storage '{1}'", ServerName, Storage.Name)
				: string.Format("'{0}' cannot connect to Storage '{1}':\n\n{2}", ServerName, Storage.Name, StringHelpers.RemoveNewLineFromString(storageExistResult.ConnectionErrorMessage));

			UpdateSeparatorColors();
		}

		private void DisableConnection()
		{
			IsConnectionSuccessful = false;
		}

		private void UpdateServerStorageConnection()
		{
			_serverStorageConnectionRepository.UpdateEntity(ServerStorageConnection);
		}

		private void SendStorageConnectionNotification()
		{
			// No notification is shown for links that are switched off or storages that are not
			// monitored.
			if (!AreConnected || !Storage.IsMonitored)
				return;

			if (IsConnectionSuccessful)
				NotificationManager.Instance.ShowSuccessNotification(string.Format("'{0}' is connected to Storage '{1}'", Server.Name, Storage.Name), NotificationSource.Storage, "");
			else
				NotificationManager.Instance.ShowWarningNotification(string.Format("'{0}' lost connection to Storage '{1}'", Server.Name, Storage.Name), NotificationSource.Storage, "", "");
		}

		private void Dispose(bool disposing)
		{
			// Repeated calls do nothing; only the disposing path unsubscribes.
			if (_disposed) return;

			if (disposing)
				_eventAggregator.Unsubscribe(this);

			_disposed = true;
		}

		private void UpdateSeparatorColors()
		{
			// The work is queued, and the state is read when it runs, so several queued calls all
			// apply the latest values.
			Execute.BeginOnUIThread(() =>
			{
				if (IsStorageDisconnectedOrNotMonitored)
				{
					SeparatorColor = new SolidColorBrush(Colors.DarkGray);
					return;
				}

				SeparatorColor = IsConnectionSuccessful ? new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Green[0], RecorderStateHelper.Green[1], RecorderStateHelper.Green[2])) : new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Orange[0], RecorderStateHelper.Orange[1], RecorderStateHelper.Orange[2]));
			});
		}
	}
}
