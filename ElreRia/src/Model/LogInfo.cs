/*
 * Holds one log line for display: number, local time, level, source and message. Each is a
 * property with a private setter that raises change notification. The constructor sets all five
 * once, and the class offers no way to change them later, so no further events fire. Number and
 * LogLevel are kept as strings rather than numeric or enum types.
 */
namespace ElreRia.Model
{
    #region

    using System;
    using Caliburn.Micro;
    using Interfaces;

    #endregion

    public class LogInfo : PropertyChangedBase, ILogInfo
    {
        private string _infoSource;
        private DateTime _localDateTime;
        private string _logLevel;
        private string _message;
        private string _number;

        #region Constructors

        public LogInfo(string number, DateTime localDateTime, string logLevel, string infoSource, string message)
        {
            // Each setter compares the new value with its field first. A null string or
            // default(DateTime) equals the starting field, so passing one stores nothing and
            // raises no notification.
            Number = number;
            LocalDateTime = localDateTime;
            LogLevel = logLevel;
            InfoSource = infoSource;
            Message = message;
        }

        #endregion

        #region Public Properties

        public string Number
        {
            get
            {
                return _number;
            }
            private set
            {
                // String comparison is by value, so identical text from a different instance is
                // also skipped.
                if (value == _number)
                {
                    return;
                }
                _number = value;
                NotifyOfPropertyChange(() => Number);
            }
        }

        public DateTime LocalDateTime
        {
            get
            {
                return _localDateTime;
            }
            private set
            {
                // DateTime.Equals compares ticks only, so a time that differs from the stored one
                // only in Kind counts as equal and is not stored.
                if (value.Equals(_localDateTime))
                {
                    return;
                }
                _localDateTime = value;
                NotifyOfPropertyChange(() => LocalDateTime);
            }
        }

        public string LogLevel
        {
            get
            {
                return _logLevel;
            }
            private set
            {
                if (value == _logLevel)
                {
                    return;
                }
                _logLevel = value;
                NotifyOfPropertyChange(() => LogLevel);
            }
        }

        public string InfoSource
        {
            get
            {
                return _infoSource;
            }
            private set
            {
                if (value == _infoSource)
                {
                    return;
                }
                _infoSource = value;
                NotifyOfPropertyChange(() => InfoSource);
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            private set
            {
                if (value == _message)
                {
                    return;
                }
                _message = value;
                NotifyOfPropertyChange(() => Message);
            }
        }

        #endregion
    }
}
