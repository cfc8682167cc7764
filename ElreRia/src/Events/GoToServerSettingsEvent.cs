using ElreRia.Model;

namespace ElreRia.Events
{
    /// <summary>
    /// Requests that we navigate to the settings view
    /// </summary>
    public class GoToServerSettingsEvent
    {
        /// <summary>
        /// Channel whose server settings should be opened.
        /// </summary>
        public Channel Channel { get; private set; }

        public GoToServerSettingsEvent(Channel channel)
        {
            Channel = channel;
        }
    }
}
