/*
 * Event message carrying one channel element, set once in its constructor and exposed through the
 * IHaveChannelElement interface.
 */
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Events
{
    public class DeleteChannelElementEvent : IHaveChannelElement
    {
        public DeleteChannelElementEvent(IChannel channelElement)
        {
            ChannelElement = channelElement;
        }

        public IChannel ChannelElement { get; private set; }
    }
}
