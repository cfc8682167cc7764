/*
 * Event message for channels removed from an existing server; BaseChannelsEvent stores the server
 * and the channel sequence.
 */
using System.Collections.Generic;
using ElreRia.Model;

namespace ElreRia.Events
{
    public class DeletedChannelsFromExistingServerEvent : BaseChannelsEvent
    {
        public DeletedChannelsFromExistingServerEvent(Server server, IEnumerable<Channel> channelsCollection) : base(server, channelsCollection)
        {
             
        }
    }
}
