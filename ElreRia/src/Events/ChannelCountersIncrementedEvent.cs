/*
 * Event message carrying a channel. Its constructor also logs the channel's name, so passing a
 * null channel throws.
 */
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Events
{
    public class ChannelCountersIncrementedEvent
    {
        public IChannel Channel { get; private set; }

        public ChannelCountersIncrementedEvent(IChannel channel)
        {
            Channel = channel;

            Logger.Info($"Channel counter incremented for channel {channel.Name}");
        }
    }
}
