/*
 * Turns byte counts into binary gigabytes and formats threshold, free and used amounts as GB
 * strings with the invariant culture, so the decimal point never depends on the machine's culture.
 */
using System.Globalization;

namespace ElreRia.Utils
{
    /// <summary>
    /// Byte counts as the gigabyte figures the storage status shows.
    /// </summary>
    public static class ByteConverter
    {
        /// <summary>
        /// 1024 cubed, so 5368709120 bytes convert to exactly 5.
        /// </summary>
        private const double BytesPerGigabyte = 1024d * 1024d * 1024d;

        public static double ConvertBytesToGigabytes(long bytes)
        {
            return bytes / BytesPerGigabyte;
        }

        public static string GetThresholdValueString(int thresholdValueInGigabytes)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} GB", thresholdValueInGigabytes);
        }

        public static string GetFreeStorageSpaceString(double freeSpaceInGigabytes, double totalSpaceInGigabytes)
        {
            // The 0.## format shows at most two decimals and no trailing zeros: 12.5 and 100 give
            // "12.5 GB free of 100 GB", and 3.14159 shows as 3.14.
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##} GB free of {1:0.##} GB", freeSpaceInGigabytes, totalSpaceInGigabytes);
        }

        public static string GetUsedStorageSpaceString(double usedSpaceInGigabytes, double totalSpaceInGigabytes)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##} GB used of {1:0.##} GB", usedSpaceInGigabytes, totalSpaceInGigabytes);
        }
    }
}
