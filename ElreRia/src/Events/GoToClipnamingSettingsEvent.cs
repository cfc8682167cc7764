namespace ElreRia.Events
{
    /// <summary>
    /// Requests that we navigate to the settings view
    /// </summary>
    public class GoToClipnamingSettingsEvent
    {
        /// <summary>
        /// Navigates to the clip naming settings.
        /// </summary>
        public GoToClipnamingSettingsEvent() { }
    }
}
