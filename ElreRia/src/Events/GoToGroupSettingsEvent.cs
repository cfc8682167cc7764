namespace ElreRia.Events
{
    /// <summary>
    /// Requests that we navigate to the settings view
    /// </summary>
    public class GoToGroupSettingsEvent
    {
        /// <summary>
        /// Navigates to the group settings.
        /// </summary>
        public GoToGroupSettingsEvent() { }
    }
}
