/*
 * Shows info, error, warning and success notifications, each tagged with a source and a sender.
 * Only the warning call also takes a date string. NotificationsCount returns a count of
 * notifications.
 */
namespace ElreRia.Services
{
    public interface INotificationManager
    {
        void ShowInfoNotification( string message, NotificationSource source, string sender );
        void ShowErrorNotification(string message, NotificationSource source, string sender);
        void ShowWarningNotification(string message, NotificationSource source, string sender, string dateString);
        void ShowSuccessNotification(string message, NotificationSource source, string sender);
        int NotificationsCount();
    }
}
