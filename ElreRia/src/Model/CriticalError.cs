/*
 * Holds one timestamped error message for display, with change notification so bound views update.
 * The time and message are set once in the constructor through private setters, and nothing
 * outside the class can change them afterwards. The relative-time text has no backing field, so
 * views see it move only when a caller runs RefreshTimeAgoString. ChannelErrorCriticalError is a
 * variant whose IsRecorderInfoError is always true.
 */
namespace ElreRia.Model
{
    #region

    using System;
    using Caliburn.Micro;
    using LoopRecorderSOAP;
    using Interfaces;
    using Utils;

    #endregion

    public class CriticalError : PropertyChangedBase, ICriticalError
    {
        #region Fields

        private string _errorMessage;
        private DateTime _localDateTime;
        private CoreInfoSources _source;

        #endregion

        #region Constructors

        public CriticalError(DateTime localDateTime, string errorMessage, bool recorderInfoError, CoreInfoSources source)
        {
            LocalDateTime = localDateTime;
            ErrorMessage = errorMessage;
            IsRecorderInfoError = recorderInfoError;
            // The source is written straight to the field: it has no setter and raises no change
            // notification.
            _source = source;
        }

        #endregion

        #region Public Properties

        public DateTime LocalDateTime
        {
            get
            {
                return _localDateTime;
            }
            private set
            {
                // An equal value returns early with no event. In the constructor the field starts
                // at default(DateTime), so passing that value raises nothing.
                if (value.Equals(_localDateTime))
                {
                   return;
                }
                _localDateTime = value;
                NotifyOfPropertyChange(() => LocalDateTime);
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            private set
            {
                if (value == _errorMessage)
                {
                    return;
                }
                _errorMessage = value;
                NotifyOfPropertyChange(() => ErrorMessage);
            }
        }

        public string TimeAgoString
        {
            get
            {
                // Nothing stores this text; DateTimeHelper produces it on every read, so bindings
                // see a new value only after RefreshTimeAgoString raises the event.
                return DateTimeHelper.GetHumanTextTimeFromNow(LocalDateTime);
            }
        }

        public void RefreshTimeAgoString()
        {
            NotifyOfPropertyChange(() => TimeAgoString);
        }

        public bool IsRecorderInfoError { get; }

        public CoreInfoSources CoreInfoSource => _source;
        #endregion
    }

    public class ChannelErrorCriticalError : CriticalError
    {
        /// <summary>
        /// Passes true for recorderInfoError, so every instance of this type reports
        /// IsRecorderInfoError as true.
        /// </summary>
        public ChannelErrorCriticalError(DateTime localDateTime, string errorMessage, CoreInfoSources source) : base(localDateTime, errorMessage, true, source)
        {
        }
    }
}
