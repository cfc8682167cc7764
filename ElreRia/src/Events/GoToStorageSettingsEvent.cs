namespace ElreRia.Events
{
    /// <summary>
    /// Requests that we navigate to the settings view
    /// </summary>
    public class GoToStorageSettingsEvent
    {
        /// <summary>
        /// Navigates to the storage settings.
        /// </summary>
        public GoToStorageSettingsEvent() { }
    }
}
