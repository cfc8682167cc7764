namespace ElreRia.Events
{
    /// <summary>
    /// Requests that we navigate to the settings view
    /// </summary>
    public class GoToFolderNamingSettingsEvent
    {
        /// <summary>
        /// Navigates to the folder naming settings.
        /// </summary>
        public GoToFolderNamingSettingsEvent() { }
    }
}
