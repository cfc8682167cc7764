/*
 * Event message for channels added to an existing server; BaseChannelsEvent stores the server and
 * the channel sequence.
 */
using System.Collections.Generic;
using ElreRia.Model;

namespace ElreRia.Events
{
    public class AddedChannelsToExistingServerEvent : BaseChannelsEvent
    {
        public AddedChannelsToExistingServerEvent(Server server, IEnumerable<Channel> channelsCollection) 
            : base(server, channelsCollection)
        {

        }
    }
}
