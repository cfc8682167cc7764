/*
 * Presents one notification as a bindable list item. It holds the type, date, message and sender
 * given by the list view model and derives display values from them. The type drives four boolean
 * flags and a background brush. Removal goes through the shared notification manager, and then the
 * parent list is asked to rebuild itself from that manager.
 */
using System;
using System.Windows.Media;
using Caliburn.Micro;
using System.Windows;
using ElreRia.Events;

namespace ElreRia.ViewModels
{
    public class NotificationItemViewModel : Screen
    {
        #region Attributes
        /// <summary>
        /// Drives IsWarning, IsError, IsSuccess, IsInfo and the background brush; a type outside
        /// those four falls through to gray.
        /// </summary>
        private NotificationType _type;

        private string _message;

        private string _date;

        private string _sender;

        /// <summary>
        /// List view model that created this item; RemoveNotification calls back into it so the
        /// visible lists are rebuilt.
        /// </summary>
        private NotificationsViewModel _parent;

        #endregion

        #region Properties
        public string Message
        {
            get { return _message; }
            set
            {
                if (value == _message)
                    return;

                _message = value;
                NotifyOfPropertyChange(() => Message);
            }
        }

        public string Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (value == _date)
                    return;

                _date = value;
                NotifyOfPropertyChange(() => Date);
            }
        }

        public double NotificationWidth
        {
            // Computed on each read as 48% of the application window's current width, e.g. a
            // 1000-wide window gives 480.
            get { return AppBootstrapper.GetApplicationWindow().ActualWidth * 0.48; }
        }

        public string Sender
        {
            // Wraps the raw sender in parentheses followed by two spaces, e.g. "Encoder" gives
            // "(Encoder)  "; with a null or empty sender it still returns "()  ", and HasSender
            // reports whether there is real content.
            get { return "(" + this._sender + ")  "; }
        }

        public bool HasSender
        {
            // False for both null and empty, but a whitespace-only sender still counts as present.
            get { return this._sender != null && this._sender != ""; }
        }

        public bool IsWarning
        {
            get { return this._type == NotificationType.Warning; }
        }

        public bool IsError
        {
            get { return this._type == NotificationType.Error; }
        }

        public bool IsSuccess
        {
            get { return this._type == NotificationType.Success; }
        }

        public bool IsInfo
        {
            get { return this._type == NotificationType.Info; }
        }

        public NotificationType Type
        {
            get { return this._type; }
            set
            {
                if (value == this._type)
                    return;

                this._type = value;
                NotifyOfPropertyChange(() => Type);
            }
        }

        public SolidColorBrush BackgroundColor
        {
            get
            {
                // A new brush is built on every read from the current type.
                return GetBackgroundColor();
            }
        }

        #endregion

        public NotificationItemViewModel(NotificationType type, string date, string message, string sender, NotificationsViewModel parent)
        {
            this._type = type;
            this._message = message;
            this._date = date;
            this._parent = parent;
            this._sender = sender;
        }

        #region Notifications
        public void RemoveNotification()
        {
            // The manager is given only the message text, so this item is identified to it by that
            // text, not by this instance.
            NotificationManager.Instance.RemoveNotification(this._message);
            // The parent reloads every list from the manager afterwards, so this instance is
            // replaced by freshly built items.
            this._parent.RefreshNotifications();
        }
        #endregion

        #region Colors
        private SolidColorBrush GetBackgroundColor()
        {
            switch (this._type)
            {
                case NotificationType.Warning:
                    return new SolidColorBrush(Colors.Orange);
                case NotificationType.Error:
                    return new SolidColorBrush(Colors.Red);
                case NotificationType.Info:
                    return new SolidColorBrush(Colors.Blue);
                case NotificationType.Success:
                    return new SolidColorBrush(Colors.Green);
                default:
                    return new SolidColorBrush(Colors.Gray);
            }
        }
        #endregion
    }
}
