/*
 * A critical error with its local time and message, a relative-time text and a method to refresh
 * it, a flag for recorder info errors, and the core info source it came from.
 */
using System;
using ElreRia.LoopRecorderSOAP;

namespace ElreRia.Model.Interfaces
{
    public interface ICriticalError
    {
        DateTime LocalDateTime { get; }
        string ErrorMessage { get; }
        string TimeAgoString { get; }
        void RefreshTimeAgoString();
        bool IsRecorderInfoError { get; }
        CoreInfoSources CoreInfoSource { get; }
    }
}
