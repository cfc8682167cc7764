// Stand-in for ToastNotifications.Lifetime.MaximumNotificationCount (ToastNotifications, not
// served here): how many messages may be shown at once.
namespace ToastNotifications.Lifetime
{
    /// <summary>
    /// The number of messages that may be shown at once.
    /// </summary>
    public sealed class MaximumNotificationCount
    {
        private MaximumNotificationCount(int count)
        {
            Count = count;
        }

        public int Count { get; }

        public static MaximumNotificationCount FromCount(int count)
        {
            return new MaximumNotificationCount(count);
        }
    }
}
