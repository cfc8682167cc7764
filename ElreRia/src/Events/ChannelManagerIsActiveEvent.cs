namespace ElreRia.Events
{
    /// <summary>
    /// "show menu as active"
    /// </summary>
    public class ChannelManagerIsActiveEvent
    {
        /// <summary>
        /// Marks the channel manager as the active menu.
        /// </summary>
        public ChannelManagerIsActiveEvent() { }
    }
}
