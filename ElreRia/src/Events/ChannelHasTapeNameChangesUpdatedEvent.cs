/*
 * Event message carrying one Channel, set once in the constructor, for subscribers of this update.
 */
using ElreRia.Model;

namespace ElreRia.Events
{
    public class ChannelHasTapeNameChangesUpdatedEvent
    {
        public Channel Channel { get; private set; }

        public ChannelHasTapeNameChangesUpdatedEvent(Channel channel)
        {
            Channel = channel;
        }
    }
}
