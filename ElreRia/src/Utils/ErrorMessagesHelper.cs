namespace ElreRia.Utils
{
    /// <summary>
    /// Error messages of the settings' input checks.
    /// </summary>
    public static class ErrorMessagesHelper
    {
        /// <summary>
        /// True, with "Please fill {propertyName}" as the message, when the value is null or
        /// empty; otherwise the message is left as it was.
        /// </summary>
        public static bool IsPropertyNullOrEmpty(ref string errorMessage, string propertyName, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return false;
            }

            errorMessage = $"Please fill {propertyName}";
            return true;
        }
    }
}
