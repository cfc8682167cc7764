using System.Collections.Generic;
using System.Linq;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// A recording server, reached by its address, with its channels.
    /// </summary>
    public class Server : OrderedEntity, IServer
    {
        public Server()
        {
            Channels = new List<Channel>();
        }

        public string Name { get; set; }
        public string ServerAddress { get; set; }
        public virtual ICollection<Channel> Channels { get; set; }

        /// <summary>
        /// A new server starts with one visible channel "1" whose tape name element is the
        /// metadata entry of type None, as channels added later get.
        /// </summary>
        public static Server CreateNewServer(IMetadataProfileRepository metadataProfileRepository)
        {
            var noneMetadata = metadataProfileRepository.GetEntities()
                .SelectMany(x => x.MetadataCollection)
                .First(x => x.MetadataType == MetadataType.None);
            var server = new Server();
            server.Channels.Add(new Channel { ChannelNumber = "1", IsVisible = true, TapeNameElement = noneMetadata });
            return server;
        }
    }
}
