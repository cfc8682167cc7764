/*
 * Shows toast notifications and keeps a newest-first history of them that the UI can query. A
 * lazily created singleton configures the toast notifier once. Each Show method returns early when
 * the ShowNotifications setting is off. Otherwise it logs, queues the toast on the UI thread,
 * inserts a history entry and publishes NotificationsChangedEvent. History entries are found again
 * only by message text, both when a toast's close button is clicked and when a success toast
 * expires. The synchronized history list is touched both from callers' threads and from the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using ElreRia;
using ElreRia.Properties;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Utils;
using ToastNotifications;
using ToastNotifications.Core;
using ToastNotifications.Lifetime;
using ToastNotifications.Messages;
using ToastNotifications.Position;
using System.Threading;
using ElreRia.Events;
using ElreRia.Services;
using ElreRia.Views;

/// <summary>
/// One history entry; Date holds the bare time text without parentheses, and Viewed starts false
/// until MarkAsViewed runs.
/// </summary>
public class Notification
{
    public string Message;
    public string Date;
    public NotificationType Type;
    public NotificationSource Source;
    public bool Viewed;
    public string Sender;

    public Notification(string message,string date,NotificationType type,NotificationSource source, string sender)
    {
        Message = message;
        Date = date;
        Type = type;
        Source = source;
        Viewed = false;
        Sender = sender;

    }
        
}

public sealed class NotificationManager : INotificationManager
{
    /// <summary>
    /// Lazy runs the private constructor once, on the first read of Instance, from whichever thread
    /// reads it first.
    /// </summary>
    private static readonly Lazy<NotificationManager> Lazy = new Lazy<NotificationManager>(() => new NotificationManager());

    public static NotificationManager Instance => Lazy.Value;

    private readonly SynchronizedCollection<Notification> _notificationList;
    private readonly Notifier _notifier;

    /// <summary>
    /// Count cap handed to the toast lifetime supervisor; it limits on-screen toasts, not history
    /// entries.
    /// </summary>
    private readonly int _maximumActiveNotifications = 5;


    private NotificationManager()
    {
        _notifier = new Notifier(cfg =>
        {
            // The configuration casts the application window to ShellView and reads its
            // ActiveItem, so it needs a ShellView window to exist when the notifier runs this
            // callback.
            ShellView appWindow = AppBootstrapper.GetApplicationWindow() as ShellView; 
            var activeWindow = appWindow.ActiveItem;
            cfg.PositionProvider = new ControlPositionProvider(
                appWindow, activeWindow,
                Corner.BottomLeft,0,38);

            // Toasts are bounded both by age, one day, and by count, five at once.
            cfg.LifetimeSupervisor = new TimeAndCountBasedLifetimeSupervisor(TimeSpan.FromDays(1),MaximumNotificationCount.FromCount(_maximumActiveNotifications));

            cfg.Dispatcher = Application.Current.Dispatcher;
            cfg.DisplayOptions.TopMost=false;
            cfg.DisplayOptions.Width=0;
        });

        _notificationList = new SynchronizedCollection<Notification>();
    }

    /// <summary>
    /// The toast shows the message followed by " (time)", while the history stores the plain
    /// message and the bare time separately.
    /// </summary>
    public void ShowInfoNotification(string message,NotificationSource source,string sender)
    {
        if (!Settings.Default.ShowNotifications) return;
        Logger.Info("Info Notification: " + message);
        // Only the toast is queued to the UI thread; the history insert and change event happen on
        // the calling thread right away.
        Execute.BeginOnUIThread(() => _notifier.ShowInformation(message + GetLocalDateString(), GetMessageOptions()));
        AddNotificationToInternalList(message, GetCleanLocalDateString(),NotificationType.Info,source,sender);
    }

    public void ShowErrorNotification(string message, NotificationSource source, string sender)
    {
        if (!Settings.Default.ShowNotifications) return;
        Logger.Error("Error Notification: " + message);
        Execute.BeginOnUIThread(() => _notifier.ShowError(message + GetLocalDateString(), GetMessageOptions()));
        AddNotificationToInternalList(message, GetCleanLocalDateString(), NotificationType.Error,source,sender);
    }

    /// <summary>
    /// An empty dateString is replaced by the current time. Example: message "Disk full" with
    /// dateString "3:04:05 PM" shows the toast "Disk full (3:04:05 PM)" and stores "Disk full" with
    /// date "3:04:05 PM".
    /// </summary>
    public void ShowWarningNotification(string message,NotificationSource source,string sender = "",string dateString = "")
    {
        if (!Settings.Default.ShowNotifications) return;
        Logger.Warn("Warning Notification: " + message);

        if (dateString == "")
            dateString = GetCleanLocalDateString();

        Execute.BeginOnUIThread(() => _notifier.ShowWarning(message + " (" + dateString + ")", GetMessageOptions()));
        AddNotificationToInternalList(message, dateString,NotificationType.Warning,source,sender);
    }

    public void ShowSuccessNotification(string message, NotificationSource source, string sender = "")
    {
        if (!Settings.Default.ShowNotifications) return;
        Logger.Info("Success Notification: " + message);
        // The toast text includes the time; the list stores the plain message.
        var messageWithDate = message + GetLocalDateString();
        Execute.BeginOnUIThread(() => _notifier.ShowSuccess(messageWithDate, GetMessageOptions()));
        AddNotificationToInternalList(message, GetCleanLocalDateString(), NotificationType.Success,source,sender);

        // A dedicated thread waits ten seconds, then removes the toast and its list entry, on the UI
        // thread.
        new Thread(() => {
            Thread.Sleep(10000);
            Execute.BeginOnUIThread(() => {
                _notifier.ClearMessages(messageWithDate);
                // The lookup is by text, so if several entries share this message the newest one
                // is removed, not necessarily the one added here.
                _notificationList.Remove(GetNotificationFromMessage(message));
                PublishNotificationChangedEvent();
            });
            
        }).Start();
    }

    /// <summary>
    /// Scans under SyncRoot and returns the first entry whose Message matches, which is the newest
    /// because entries are inserted at index 0. When nothing matches it returns a fresh
    /// placeholder, and removing that from the list removes nothing because Notification compares
    /// by reference.
    /// </summary>
    private Notification GetNotificationFromMessage(string message)
    {
        try
        {
            lock (_notificationList.SyncRoot)
            {
                foreach (var notification in _notificationList)
                {
                    if (notification.Message == message)
                        return notification;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Error getting notification from message "+message+": "+ex.Message);
        }

        return new Notification("", "", NotificationType.Info, NotificationSource.System, "");
    }


    /// <summary>
    /// Flags every entry, which drops NotificationsNotViewedCount to zero; no change event is
    /// published here.
    /// </summary>
    public void MarkAsViewed()
    {
        lock (_notificationList.SyncRoot)
        {
            foreach (var notification in _notificationList)
            {
                notification.Viewed = true;
            }
        }
    }

    public void RemoveNotification(string message)
    {
        _notificationList.Remove(GetNotificationFromMessage(message));
        PublishNotificationChangedEvent();
    }

    /// <summary>
    /// All toasts are cleared regardless of source, but only history entries with the given source
    /// are removed.
    /// </summary>
    public void DismissNotifications(NotificationSource source)
    {
        Logger.Info("Dismissing "+ source.ToString() +" notifications");
        Execute.BeginOnUIThread(() => _notifier.ClearMessages());
        RemoveNotificationsFromInternalList(source);
        PublishNotificationChangedEvent();
    }

    /// <summary>
    /// Index 0 is the newest entry; an index outside the list throws.
    /// </summary>
    public Notification GetNotification(int index)
    {
        return _notificationList[index];
    }

    public int NotificationsNotViewedCount()
    {
        int result = 0;
        lock (_notificationList.SyncRoot)
        {
            foreach (var notification in _notificationList)
            {
                if (!notification.Viewed)
                    result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Among unviewed entries, Error ranks above Warning and Warning above every other type, and
    /// the scan stops at the first Error. Example: unviewed types Success, Warning gives Warning;
    /// with no unviewed entries the result is Info.
    /// </summary>
    public NotificationType HighestNotificationType()
    {
        NotificationType result = NotificationType.Info;

        lock (_notificationList.SyncRoot)
        {
            foreach (var notification in _notificationList)
            {
                if (notification.Viewed) continue;
                if (notification.Type == NotificationType.Error)
                {
                    result = NotificationType.Error;
                    break;
                } else if (result != NotificationType.Error && notification.Type == NotificationType.Warning)
                {
                    result = NotificationType.Warning;
                }
                else if (result != NotificationType.Error && result != NotificationType.Warning)
                {
                    // Result is already Info in this branch, so Success and Info entries leave it
                    // unchanged.
                    result = NotificationType.Info;
                }
            }
        }
        return result;
    }

    public int NotificationsCount()
    {
        return _notificationList.Count;
    }

    private void RemoveAllNotificationsFromInternalList()
    {
        _notificationList.Clear();
    }

    /// <summary>
    /// After RemoveAt the next item moves into slot i, so i is stepped back to check it. Example:
    /// sources Clip, Clip, System with source Clip removes both Clip entries at index 0 and keeps
    /// System.
    /// </summary>
    private void RemoveNotificationsFromInternalList(NotificationSource source)
    {
        for (int i = 0; i < _notificationList.Count; i++)
        {
            if (_notificationList[i].Source == source)
            {
                _notificationList.RemoveAt(i);
                i--;
            }
        } 
    }

    /// <summary>
    /// Every toast gets a close button wired to OnNotificationCloseAction and stays put while the
    /// mouse is over it.
    /// </summary>
    private MessageOptions GetMessageOptions()
    {
        var options = new MessageOptions
        {
            FontSize = 14,
            FreezeOnMouseEnter = true,
            ShowCloseButton = true,
            CloseClickAction = OnNotificationCloseAction
        };
        return options;
    }

    private void OnNotificationCloseAction(NotificationBase notificationBase)
    {
        // The close button removes the first list entry whose text equals the toast message
        // without the " (time)" that every toast ends with.
        var message = notificationBase.GetMessage();
        // Cuts at the last " (" so a message that itself contains " (" survives. Example: "Copy
        // (2) done (3:04:05 PM)" yields "Copy (2) done". A toast text without " (" makes
        // LastIndexOf return -1 and Substring throw.
        _notificationList.Remove(GetNotificationFromMessage(message.Substring(0, message.LastIndexOf(" (", StringComparison.Ordinal))));
        PublishNotificationChangedEvent();
    }


    /// <summary>
    /// Uses the current culture's AM/PM designator; the leading " (" is what
    /// OnNotificationCloseAction strips.
    /// </summary>
    private string GetLocalDateString()
    {
       return " (" + DateTime.Now.ToString("h:mm:ss tt") + ")";
    }

    private string GetCleanLocalDateString()
    {
       return DateTime.Now.ToString("h:mm:ss tt");
    }

    private void AddNotificationToInternalList(string notificationMessage, string date, NotificationType type, NotificationSource source, string sender)
    {
        // Inserting at index 0 keeps the history newest first, which GetNotification and
        // GetNotificationFromMessage rely on.
        _notificationList.Insert(0, new Notification(notificationMessage, date, type, source, sender));
        PublishNotificationChangedEvent();
    }

    private void PublishNotificationChangedEvent()
    {
        // The event aggregator is resolved from IoC on every publish, and the event is delivered
        // on the UI thread.
        IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new NotificationsChangedEvent());
    }
}
