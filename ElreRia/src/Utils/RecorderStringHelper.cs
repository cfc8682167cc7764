/*
 * Maps the recorder's clip states, log levels and log sources to display text, with one switch
 * each. It also passes both timecode types, the recorder's and the player's, to the same
 * formatter. Each switch gives every value without a case its default text. For log levels and log
 * sources, that default is the name of a real level or source.
 */
using ElreRia.LoopRecorderSOAP;

namespace ElreRia.Utils
{
    /// <summary>
    /// Display strings of the recorder's clip states, log levels, log sources and timecodes.
    /// </summary>
    public static class RecorderStringHelper
    {
        public static string ToFriendlyString(this ClipState me)
        {
            // Any state without a case, including a value outside the six listed, shows as "None".
            // A state added to the enum would show that way until it gets a case.
            switch (me)
            {
                case ClipState.ClipStateStarting:
                    return "Starting";
                case ClipState.ClipStateRunning:
                    return "Running";
                case ClipState.ClipStateFailed:
                    return "Failed";
                case ClipState.ClipStateFinished:
                    return "Finished";
                case ClipState.ClipStateAborted:
                    return "Aborted";
                case ClipState.ClipStateStopping:
                    return "Stopping";
                default:
                    return "None";
            }
        }

        public static string ToFriendlyString(this LogLevel me)
        {
            // Only three levels have a case. Every other value reads as "Error", so a level the
            // switch does not know is never shown as a milder one.
            switch (me)
            {
                case LogLevel.LogLevelDebug:
                    return "Debug";
                case LogLevel.LogLevelInfo:
                    return "Info";
                case LogLevel.LogLevelWarning:
                    return "Warning";
                default:
                    return "Error";
            }
        }

        public static string ToFriendlyString(this CoreInfoSources me)
        {
            // Any source not among the four listed falls to "Clip", so an unknown value is shown
            // as a clip message.
            switch (me)
            {
                case CoreInfoSources.CoreInfoSourcesCore:
                    return "Core";
                case CoreInfoSources.CoreInfoSourcesCaptureBoard:
                    return "Capture Board";
                case CoreInfoSources.CoreInfoSourcesLTCBoard:
                    return "LTC Board";
                case CoreInfoSources.CoreInfoSourcesLicensing:
                    return "Licensing";
                default:
                    return "Clip";
            }
        }

        /// <summary>
        /// The recorder's own timecode text cut to the standard "HH:MM:SS:FF" length.
        /// </summary>
        public static string ToFriendlyString(this Timecode me)
        {
            // Both timecode overloads read only the text field, so the two timecode types share
            // one formatting rule. A change to GetStandardTimecodeFormat reaches both overloads.
            return StringHelpers.GetStandardTimecodeFormat(me.text);
        }

        /// <summary>
        /// The player's timecode text cut to the standard "HH:MM:SS:FF" length.
        /// </summary>
        public static string ToFriendlyString(this mResPlayerClient.LoopRecorderPlayerSOAP.Timecode me)
        {
            return StringHelpers.GetStandardTimecodeFormat(me.text);
        }
    }
}
