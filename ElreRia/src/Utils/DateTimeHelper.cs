using System;
using System.Globalization;

namespace ElreRia.Utils
{
    /// <summary>
    /// Converts the recorders' Unix timestamps (whole seconds since 1970-01-01 UTC) to and from
    /// local time, and writes dates for display.
    /// </summary>
    public static class DateTimeHelper
    {
        private const string NoDate = "--/--/----";

        public static DateTime ConvertToLocalDateTime(ulong timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds((long)timestamp).LocalDateTime;
        }

        /// <summary>
        /// A date of unspecified kind is taken as local time.
        /// </summary>
        public static ulong ConvertToTimestamp(DateTime dateTime)
        {
            return (ulong)new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }

        /// <summary>
        /// How long ago a moment was, in its largest whole unit, e.g. "just now", "1 minute ago",
        /// "3 hours ago" or "2 days ago".
        /// </summary>
        public static string GetHumanTextTimeFromNow(DateTime dateTime)
        {
            var elapsed = DateTime.Now - dateTime;
            if (elapsed.TotalMinutes < 1)
            {
                return "just now";
            }
            if (elapsed.TotalHours < 1)
            {
                return CountAgo((int)elapsed.TotalMinutes, "minute");
            }
            if (elapsed.TotalDays < 1)
            {
                return CountAgo((int)elapsed.TotalHours, "hour");
            }
            return CountAgo((int)elapsed.TotalDays, "day");
        }

        /// <summary>
        /// The date of a timecode range as month/day/year, or a dashed placeholder when the range
        /// has no date.
        /// </summary>
        public static string GetTimecodeRangeDateInString(DateTime? dateTime)
        {
            return dateTime?.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) ?? NoDate;
        }

        private static string CountAgo(int count, string unit)
        {
            return $"{count} {unit}{(count == 1 ? "" : "s")} ago";
        }
    }
}
