/*
 * Base for events that pair one server with a channel sequence. The protected constructor sets
 * both, and private setters keep them fixed afterwards.
 */
using System.Collections.Generic;
using ElreRia.Model;

namespace ElreRia.Events
{
    public abstract class BaseChannelsEvent
    {
        public Server Server { get; private set; }
        public IEnumerable<Channel> ChannelsCollection { get; private set; }

        protected BaseChannelsEvent(Server server, IEnumerable<Channel> channelsCollection)
        {
            Server = server;
            ChannelsCollection = channelsCollection;
        }
    }
}
