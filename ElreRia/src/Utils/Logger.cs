using System;
using ElreRia.LoopRecorderSOAP;
using log4net;

namespace ElreRia.Utils
{
    /// <summary>
    /// The program's log over log4net; the appenders are configured in App.config.
    /// </summary>
    public static class Logger
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Logger));

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        public static void Info(string message)
        {
            Log.Info(message);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void Warn(string message)
        {
            Log.Warn(message);
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void Error(string message)
        {
            Log.Error(message);
        }

        /// <summary>
        /// Logs an error with the exception that caused it.
        /// </summary>
        public static void Error(string message, Exception exception)
        {
            Log.Error(message, exception);
        }

        /// <summary>
        /// Logs a recorder response that failed while a clip was being started.
        /// </summary>
        public static void LogErrorWhileStartingClip(string clipId, string message, Response response)
        {
            Log.Error($"{message} {clipId}: {response.code} {response.message}");
        }

        /// <summary>
        /// Logs the error the recorder reports for a clip that was being started.
        /// </summary>
        public static void LogErrorWhileStartingClip(string clipId, string message, ClipError clipError, string clipErrorMessage)
        {
            Log.Error($"{message} {clipId}: {clipError} {clipErrorMessage}");
        }
    }
}
