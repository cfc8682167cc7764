namespace ElreRia.Events
{
    /// <summary>
    /// "show menu as active"
    /// </summary>
    public class SettingsIsActiveEvent
    {
        /// <summary>
        /// Marks settings as the active menu.
        /// </summary>
        public SettingsIsActiveEvent() { }
    }
}
