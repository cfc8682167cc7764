/*
 * Tracks critical errors for one recorder channel by polling its loop-recorder SOAP service on a
 * background thread started in the constructor. It exposes them as a bindable, newest-first
 * collection with flags for the view. The thread idles until UpdateSoapClient supplies a client,
 * then merges the recorder's reported channel errors (RecorderInfo) and selected log lines
 * (GetLogHistoryPage) into CriticalErrorCollection, raising a warning notification for each new
 * entry while the channel is visible. Polling pauses while IsOpen is true. Dismissed entries are
 * remembered so log polling does not re-add them, and ResetCriticalErrors, run on each client
 * change or communication failure, clears both lists and restarts the recency window at the
 * current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class ChannelCriticalErrorsService : PropertyChangedBase, IChannelCriticalErrorsService, IDisposable
    {
        /// <summary>
        /// Cap on entries, applied only in AddErrorMessage on the log path; AddChannelErrors
        /// inserts without trimming.
        /// </summary>
        public readonly int MaxNonChannelErrors = 50;

        /// <summary>
        /// Entries the user dismissed, matched by message text and local time in
        /// IsCriticalErrorNotDismissed. Only the log path consults this list; AddChannelErrors does
        /// not, so a dismissed recorder error returns on the next check while the recorder still
        /// reports it.
        /// </summary>
        private readonly List<ICriticalError> _dismissedNonChannelErrors;
        private IChannel _channel;
        /// <summary>
        /// Lower bound for IsCriticalErrorRecent: set to now on reset, then moved to the oldest
        /// entry's time after each merge.
        /// </summary>
        private DateTime _channelStartedDateTime;
        private BindableCollection<ICriticalError> _criticalErrorCollection;
        private bool _disposed;
        private bool _isOpen;
        private LoopRecorderSOAPPortTypeClient _loopRecorderSoap;
        /// <summary>
        /// Set as a side effect of CollectionOnlyHasSignalError; only DismissSignalError clears it.
        /// </summary>
        private bool _signalErrorDetected;
        private Thread _updateCriticalErrorsThread;
        /// <summary>
        /// Volatile so the polling thread sees Dispose clearing it.
        /// </summary>
        private volatile bool _runningThread = true;
        
        public ChannelCriticalErrorsService()
        {
            CriticalErrorCollection = new BindableCollection<ICriticalError>();
            _dismissedNonChannelErrors = new List<ICriticalError>();
            // The thread starts at once but idles until UpdateSoapClient sets _loopRecorderSoap.
            CreateUpdateCriticalErrorsThread();
        }

        /// <summary>
        /// A lone signal error does not count as critical; reading this property can also set
        /// _signalErrorDetected through CollectionOnlyHasSignalError.
        /// </summary>
        public bool HasCriticalErrors { get { return CriticalErrorCollection != null && CriticalErrorCollection.Any() && !CollectionOnlyHasSignalError(); } }
        public bool HasSignalErrorOnly { get { return CollectionOnlyHasSignalError();} }
        /// <summary>
        /// True once a lone signal error was seen and the collection no longer holds only it, until
        /// DismissSignalError.
        /// </summary>
        public bool HadSignalErrorOnly { get { return CollectionOnlyHadSignalError(); } }

        public BindableCollection<ICriticalError> CriticalErrorCollection
        {
            get { return _criticalErrorCollection; }
            private set
            {
                // Reference comparison; UpdateCriticalErrorCollection assigns a new instance, so
                // each merge raises all four notifications and bindings re-read the replaced
                // collection.
                if (Equals(value, _criticalErrorCollection)) return;
                _criticalErrorCollection = value;
                NotifyOfPropertyChange(() => CriticalErrorCollection);
                NotifyOfPropertyChange(() => HadSignalErrorOnly);
                NotifyOfPropertyChange(() => HasSignalErrorOnly);
                NotifyOfPropertyChange(() => HasCriticalErrors);
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                if (value == _isOpen) return;
                _isOpen = value;
                NotifyOfPropertyChange(() => IsOpen);

                // Polling skips both checks while open, so entries stay put; opening refreshes
                // their relative-time text.
                if (IsOpen)
                {
                    RefreshCriticalErrorCollection();
                }
            }
        }

        public void UpdateSoapClient(string soapEndpoint, string soapAddress, IChannel channel)
        {
            try
            {
                _channel = channel;
                _loopRecorderSoap = new LoopRecorderSOAPPortTypeClient(soapEndpoint, soapAddress);

                // Thread.Name can be assigned only once, so it is assigned only while it is still
                // unset.
                if (_updateCriticalErrorsThread.Name == null)
                {
                    _updateCriticalErrorsThread.Name = "Channel Critical Errors Thread -" + _channel.Name;
                }
            }
            catch
            {
                // Any failure here, including one from reading _channel.Name, leaves no client, so
                // the thread idles.
                _loopRecorderSoap = null;
            }
            finally
            {
                // Runs on success and failure, so errors from the previous client or channel never
                // carry over and the recency window restarts at now.
                ResetCriticalErrors();
            }
        }

        public void DismissSignalError()
        {
            // Only the flag changes; the collection is untouched.
            _signalErrorDetected = false;
            NotifyOfPropertyChange(() => HadSignalErrorOnly);
            NotifyOfPropertyChange(() => HasSignalErrorOnly);
            NotifyOfPropertyChange(() => HasCriticalErrors);
        }

        public void DismissAllCriticalErrors()
        {
            // Every entry, including recorder-reported ones, is recorded as dismissed.
            foreach (var criticalError in CriticalErrorCollection)
            {
                _dismissedNonChannelErrors.Add(criticalError);
            }

            CriticalErrorCollection.Clear();
            NotifyOfPropertyChange(() => HadSignalErrorOnly);
            NotifyOfPropertyChange(() => HasSignalErrorOnly);
            NotifyOfPropertyChange(() => HasCriticalErrors);

            // With the collection just cleared this is false unless the polling thread added an
            // entry meanwhile, so the view closes.
            if (HasCriticalErrors) { return; }
            IsOpen = false;
        }

        public void DismissCriticalError(ICriticalError criticalError)
        {
            _dismissedNonChannelErrors.Add(criticalError);
            CriticalErrorCollection.Remove(criticalError);
            NotifyOfPropertyChange(() => HadSignalErrorOnly);
            NotifyOfPropertyChange(() => HasSignalErrorOnly);
            NotifyOfPropertyChange(() => HasCriticalErrors);

            // Stays open while other non-signal errors remain; closes when the collection is empty
            // or holds only a signal error.
            if (HasCriticalErrors) { return; }
            IsOpen = false;
        }

        public void RecorderHasSoapCommunicationErrors()
        {
            // Dropping the client sends the thread back to idle until UpdateSoapClient creates a
            // new one.
            _loopRecorderSoap = null;
            ResetCriticalErrors();
        }

        #region Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ResetCriticalErrors()
        {
            CriticalErrorCollection.Clear();
            _dismissedNonChannelErrors.Clear();
            _channelStartedDateTime = DateTime.Now;
            NotifyOfPropertyChange(() => HadSignalErrorOnly);
            NotifyOfPropertyChange(() => HasSignalErrorOnly);
            NotifyOfPropertyChange(() => HasCriticalErrors);
        }

        private bool CollectionOnlyHasSignalError()
        {
            // Case-insensitive test on the single entry's text; any other count returns false.
            // Because it sets _signalErrorDetected, reading any of the three flag properties can
            // set it.
            var hasOnlySignalError = CriticalErrorCollection != null &&CriticalErrorCollection.Count == 1 &&
                    CriticalErrorCollection.First().ErrorMessage.ToLower().Contains("signal error");
            if (hasOnlySignalError)
            {
                _signalErrorDetected = true;
            }
            return hasOnlySignalError;
        }

        private bool CollectionOnlyHadSignalError()
        {
            return _signalErrorDetected && !CollectionOnlyHasSignalError();
        }

        private void RefreshCriticalErrorCollection()
        {
            foreach (var criticalError in CriticalErrorCollection)
            {
                criticalError.RefreshTimeAgoString();
            }
        }

        private void AddErrorMessage(ICriticalError criticalError)
        {
            CriticalErrorCollection.Insert(0, criticalError);
            ShowChannelErrorNotification(criticalError.ErrorMessage, criticalError.CoreInfoSource, criticalError.LocalDateTime.ToString("h:mm:ss tt"));
            // Example: 50 entries plus the insert gives 51 and index 50 is removed; the last merge
            // sorted the list newest first, so that is the previous oldest entry.
            if (CriticalErrorCollection.Count > MaxNonChannelErrors) { CriticalErrorCollection.RemoveAt(MaxNonChannelErrors); }
            UpdateCriticalErrorCollection();
        }

        private void UpdateCriticalErrorCollection()
        {
            // Sorting newest first keeps index 0 as the newest for IsCriticalErrorRecent, and
            // Last() as the oldest; both callers reach this with at least one entry.
            CriticalErrorCollection = new BindableCollection<ICriticalError>(CriticalErrorCollection.OrderByDescending(x => x.LocalDateTime));
            _channelStartedDateTime = CriticalErrorCollection.Last().LocalDateTime;
        }

        private void CreateUpdateCriticalErrorsThread()
        {
            _updateCriticalErrorsThread = new Thread(UpdateCriticalErrorsThread) { IsBackground = true };
            _updateCriticalErrorsThread.Start();
        }

        private void UpdateCriticalErrorsThread()
        {
            // Counts 100 ms ticks, including idle ones, so checks fire at multiples of 20 and 100
            // rather than relative to when the client appeared; counter 0 runs both.
            long counter = 0;
           
            var levels = new[]
           {
               LogLevel.LogLevelWarning,
               LogLevel.LogLevelError,
               LogLevel.LogLevelInfo
           };
            
            while (_runningThread)
            {
                try
                {
                    if (_loopRecorderSoap == null)
                    {
                        // The finally block still runs on continue, so an idle iteration waits
                        // about 600 ms and still advances counter.
                        Thread.Sleep(500);
                        continue;
                    }

                    // About every 2 s of ticks plus call time; skipped while the view is open.
                    if (counter % 20 == 0 && !IsOpen)
                    {
                        CheckChannelErrors();
                    }

                    // About every 10 s of ticks; only the first page of 100 entries at these
                    // levels is read.
                    if (counter % 100 == 0 && !IsOpen)
                    {
                        var result= _loopRecorderSoap.GetLogHistoryPage(new GetLogHistoryPage()
                        {
                            levels = levels,
                            pageId = 0, 
                            pageSize = 100
                        });

                        ExtractCriticalErrorsFromLogs(result);
                    }
                }
                catch (Exception)
                {
                    // Any failure from either call empties the collection without raising the flag
                    // notifications or clearing the dismissed list.
                    CriticalErrorCollection.Clear();
                }
                finally
                {
                    counter++;
                    Thread.Sleep(100);
                }
            }
        }

        private void CheckChannelErrors()
        {
            var recorderInfoResponse = _loopRecorderSoap.RecorderInfo(new RecorderInfo());

            // state is checked first, so errors is read only in the error state.
            if (recorderInfoResponse.state == nsCoreState.CoreStateError && recorderInfoResponse.errors.Length > 0)
            {
                AddChannelErrors(recorderInfoResponse);
            }
            else
            {
                // The recorder is not in error: its reported entries go and log-derived entries
                // stay.
                RemoveChannelErrors(true);
            }
        }

        private void AddChannelErrors(RecorderInfoResponse recorderInfoResponse)
        {
            var oldCriticalErrors = new List<ICriticalError>(CriticalErrorCollection);

            foreach (var error in recorderInfoResponse.errors)
            {
                // All() is true on an empty list. A reported error is added only when no
                // existing entry has the same text.
                if (!oldCriticalErrors.Any() || oldCriticalErrors.All(x => x.ErrorMessage != error))
                {
                    // Compared against the snapshot taken before the loop, so a text repeated
                    // within errors and absent before is inserted more than once.
                    if (oldCriticalErrors.All(x => x.ErrorMessage != error))
                    {
                        // Recorder errors are stamped with the local detection time, and the
                        // notification gets an empty time string.
                        CriticalErrorCollection.Insert(0, new ChannelErrorCriticalError(DateTime.Now, error, CoreInfoSources.CoreInfoSourcesCore));
                        ShowChannelErrorNotification(error, CoreInfoSources.CoreInfoSourcesCore, "");
                    } 
                }
            }
            
            foreach (var oldCriticalError in oldCriticalErrors)
            {
                // Removed only if it is a recorder-info entry whose text matches none of the
                // reported errors; errors is non-empty here, so for log-derived entries All is
                // false and they are kept.
                if (recorderInfoResponse.errors.All(x => x != oldCriticalError.ErrorMessage && oldCriticalError.IsRecorderInfoError))
                {
                    CriticalErrorCollection.Remove(oldCriticalError);
                }
            }
            
            UpdateCriticalErrorCollection();
        }

        private void ShowChannelErrorNotification(string error, CoreInfoSources source, string dateString)
        {
            // Notifications appear only for a visible channel; entries are added to the collection
            // either way.
            if (_channel.IsVisible)
            {
                var notificationSource = NotificationSource.System;

                // Clip sources map to a Clip notification, all others to System.
                if (source == CoreInfoSources.CoreInfoSourcesClip)
                {
                    notificationSource = NotificationSource.Clip;
                }

                NotificationManager.Instance.ShowWarningNotification(error, notificationSource, _channel.Name, dateString);
            }
        }

        private void RemoveChannelErrors(bool notifyHasCriticalErrors)
        {
            // The predicate selects recorder-info entries, so log-derived entries remain.
            CriticalErrorCollection.Remove(x => x.IsRecorderInfoError);

            if (notifyHasCriticalErrors)
            {
                NotifyOfPropertyChange(() => HadSignalErrorOnly);
                NotifyOfPropertyChange(() => HasSignalErrorOnly);
                NotifyOfPropertyChange(() => HasCriticalErrors);
            }
        }

        private void ExtractCriticalErrorsFromLogs(GetLogHistoryPageResponse result)
        {
            // Oldest first, so each accepted entry is inserted and the recency threshold moved
            // before the next is tested.
            foreach (var logInfoData in result.logInfoDataArray.OrderBy(x => x.timestamp))
            {
                var logDateTime = DateTimeHelper.ConvertToLocalDateTime(logInfoData.timestamp);

                if (IsLogMessageACriticalError(logInfoData) &&
                    IsCriticalErrorNotDismissed(logInfoData, logDateTime) &&
                    IsCriticalErrorNew(logInfoData, logDateTime) &&
                    IsCriticalErrorRecent(logDateTime))
                {
                    AddErrorMessage(new CriticalError(logDateTime, logInfoData.message, false, logInfoData.source));
                }
            }
        }

        private bool IsLogMessageACriticalError(LogInfoData logInfoData)
        {
            // Case-sensitive substring test; "drop" or "performance" anywhere in the message
            // counts.
            return logInfoData.message.Contains("drop") || logInfoData.message.Contains("performance");
        }

        private bool IsCriticalErrorNotDismissed(LogInfoData logInfoData, DateTime logDateTime)
        {
            // Message and local time must both match exactly, so the same text at a new time is
            // accepted.
            return !_dismissedNonChannelErrors.Any(x => x.ErrorMessage == logInfoData.message && x.LocalDateTime == logDateTime);
        }

        private bool IsCriticalErrorNew(LogInfoData logInfoData, DateTime logDateTime)
        {
            return !CriticalErrorCollection.Any(x => x.ErrorMessage == logInfoData.message && x.LocalDateTime == logDateTime);
        }

        private bool IsCriticalErrorRecent(DateTime logDateTime)
        {
            // Example: after a reset at 10:00:00 an entry from 09:59:50 is rejected; 10:00:05 is
            // added and the threshold becomes 10:00:05, the only and oldest entry; 10:00:07 then
            // passes and the threshold stays at the oldest, 10:00:05. The second branch admits
            // entries newer than index 0, the newest.
            return logDateTime > _channelStartedDateTime ||
                   (CriticalErrorCollection.Any() && CriticalErrorCollection[0].LocalDateTime < logDateTime);
        }

        #region Dispose

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                // Only the flag is cleared; the thread ends once it finishes its current iteration
                // and tests the loop condition.
                _runningThread = false;
            }
            _disposed = true;
        }

        #endregion

        #endregion
    }
}
