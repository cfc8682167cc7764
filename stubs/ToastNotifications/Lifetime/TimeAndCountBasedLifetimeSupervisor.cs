// Stand-in for ToastNotifications.Lifetime.TimeAndCountBasedLifetimeSupervisor
// (ToastNotifications, not served here): keeps the shown messages within a lifetime and a count.
using System;
using System.Collections.Generic;
using System.Linq;
using ToastNotifications.Core;

namespace ToastNotifications.Lifetime
{
    /// <summary>
    /// Tracks the messages shown: a message goes when it has been shown for the lifetime (not
    /// while frozen under the mouse), and the oldest go when more than the maximum count are shown.
    /// </summary>
    public class TimeAndCountBasedLifetimeSupervisor
    {
        private readonly TimeSpan _notificationLifetime;
        private readonly int _maximumNotificationCount;
        private readonly List<NotificationBase> _notifications = new List<NotificationBase>();

        public TimeAndCountBasedLifetimeSupervisor(TimeSpan notificationLifetime, MaximumNotificationCount maximumNotificationCount)
        {
            _notificationLifetime = notificationLifetime;
            _maximumNotificationCount = maximumNotificationCount.Count;
        }

        /// <summary>
        /// Adds a message shown at <paramref name="now"/>; returns the oldest ones it displaces.
        /// </summary>
        internal IList<NotificationBase> Add(NotificationBase notification, DateTime now)
        {
            notification.ShownAt = now;
            _notifications.Add(notification);
            var displacedCount = Math.Max(0, _notifications.Count - _maximumNotificationCount);
            var displaced = _notifications.Take(displacedCount).ToList();
            _notifications.RemoveRange(0, displacedCount);
            return displaced;
        }

        /// <summary>
        /// Removes and returns the messages whose lifetime has passed at <paramref name="now"/>.
        /// </summary>
        internal IList<NotificationBase> RemoveExpired(DateTime now)
        {
            return RemoveWhere(n => !n.IsFrozen && now - n.ShownAt >= _notificationLifetime);
        }

        /// <summary>
        /// Removes and returns the messages that match.
        /// </summary>
        internal IList<NotificationBase> RemoveWhere(Func<NotificationBase, bool> predicate)
        {
            var removed = _notifications.Where(predicate).ToList();
            _notifications.RemoveAll(n => removed.Contains(n));
            return removed;
        }

        /// <summary>
        /// Removes and returns all messages.
        /// </summary>
        internal IList<NotificationBase> RemoveAll()
        {
            return RemoveWhere(n => true);
        }
    }
}
