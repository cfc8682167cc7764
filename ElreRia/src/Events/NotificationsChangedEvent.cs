/*
 * Empty event message, plus two global enums for notification kind and source, each with an All
 * member.
 */
namespace ElreRia.Events
{
    public class NotificationsChangedEvent
    {
        public NotificationsChangedEvent() { }
    }
}

public enum NotificationType
{
  All,
  Warning,
  Error,
  Info,
  Success
}

public enum NotificationSource
{
  All,
  Storage,
  Clip,
  System
}
