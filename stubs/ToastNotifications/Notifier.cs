// Stand-in for ToastNotifications.Notifier (ToastNotifications, not served here): shows toast
// messages in a small window at a corner of a control, within the configured lifetime and count.
using System;
using System.Linq;
using System.Windows.Threading;
using ToastNotifications.Core;

namespace ToastNotifications
{
    /// <summary>
    /// Shows, stacks and removes toast messages. All work runs on the configured dispatcher.
    /// </summary>
    public sealed class Notifier
    {
        private readonly Action<NotifierConfiguration> _configureAction;
        private NotifierConfiguration _configuration;
        private Dispatcher _dispatcher;
        private NotificationsWindow _window;
        private DispatcherTimer _lifetimeTimer;

        /// <summary>
        /// Creates the notifier; <paramref name="configureAction"/> fills in its configuration on its
        /// first use, when what it reads (such as the window to anchor to) exists.
        /// </summary>
        public Notifier(Action<NotifierConfiguration> configureAction)
        {
            _configureAction = configureAction;
        }

        /// <summary>
        /// Removes every message shown.
        /// </summary>
        public void ClearMessages()
        {
            Configure();
            _dispatcher.Invoke(() => Remove(_configuration.LifetimeSupervisor.RemoveAll()));
        }

        /// <summary>
        /// Removes the messages whose text equals <paramref name="message"/>.
        /// </summary>
        public void ClearMessages(string message)
        {
            Configure();
            _dispatcher.Invoke(() => Remove(_configuration.LifetimeSupervisor.RemoveWhere(n => n.GetMessage() == message)));
        }

        /// <summary>
        /// Shows a message; older ones beyond the maximum count are removed.
        /// </summary>
        internal void Notify(NotificationBase notification)
        {
            Configure();
            _dispatcher.Invoke(() =>
            {
                EnsureWindow();
                var displaced = _configuration.LifetimeSupervisor.Add(notification, DateTime.Now);
                Remove(displaced);
                _window.Add(notification);
                if (!_window.IsVisible)
                {
                    _window.Show();
                }

                _window.UpdatePosition();
            });
        }

        private void Configure()
        {
            if (_configuration != null)
            {
                return;
            }

            var configuration = new NotifierConfiguration();
            _configureAction(configuration);
            _dispatcher = configuration.Dispatcher ?? Dispatcher.CurrentDispatcher;
            _configuration = configuration;
        }

        private void EnsureWindow()
        {
            if (_window != null)
            {
                return;
            }

            _window = new NotificationsWindow(_configuration.PositionProvider, _configuration.DisplayOptions, OnCloseClicked);
            _lifetimeTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, OnLifetimeTimerTick, _dispatcher);
            _lifetimeTimer.Start();
        }

        private void OnLifetimeTimerTick(object sender, EventArgs e)
        {
            Remove(_configuration.LifetimeSupervisor.RemoveExpired(DateTime.Now));
        }

        private void OnCloseClicked(NotificationBase notification)
        {
            notification.Options?.CloseClickAction?.Invoke(notification);
            Remove(_configuration.LifetimeSupervisor.RemoveWhere(n => n == notification));
        }

        private void Remove(System.Collections.Generic.IEnumerable<NotificationBase> notifications)
        {
            if (_window == null)
            {
                return;
            }

            foreach (var notification in notifications.ToList())
            {
                _window.Remove(notification);
            }

            if (_window.IsEmpty)
            {
                _window.Hide();
            }
            else
            {
                _window.UpdatePosition();
            }
        }
    }
}
