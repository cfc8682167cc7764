namespace ElreRia.Events
{
    /// <summary>
    /// "show menu as active"
    /// </summary>
    public class ShellIsActiveEvent
    {
        /// <summary>
        /// Marks the shell as the active menu.
        /// </summary>
        public ShellIsActiveEvent() { }
    }
}
