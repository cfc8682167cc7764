/*
 * Manages servers and their channels on the shared context: adding, importing and deleting
 * servers, growing or shrinking a server's channel list, and renumbering the Index of channels by
 * server, color or name. Changes are made on the context and saved, and any event is published
 * after the save, with the wait cursor set around the channel-change events. Adding a server also
 * asks the storage-connection repository to set up connections for it once it is saved. Server
 * order comes from GetEntities, which sorts by Index and feeds the one-based index lookup, the
 * duplicate-address check and the by-server renumbering.
 */
namespace ElreRia.Services.Repository
{
    #region Usings

    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using Caliburn.Micro;

    using ElreRia.Events;
    using ElreRia.Events.Repository;
    using ElreRia.Model;
    using ElreRia.Model.Interfaces;
    using ElreRia.Services.Repository.Interfaces;
    using ElreRia.Utils;

    #endregion

    public class ServerRepository : BaseRepository<Server>, IServerRepository
    {
        #region Constructors and Destructors

        /// <summary>
        /// Keeps the storage-connection repository that AddEntity uses to set up connections for
        /// each new server.
        /// </summary>
        public ServerRepository(IContextManager context, IEventAggregator eventAggregator,
            IServerStorageConnectionRepository serverStorageConnectionRepository)
            : base(context, eventAggregator)
        {
            ServerStorageConnectionRepository = serverStorageConnectionRepository;
        }

        #endregion

        #region Public Properties

        public IServerStorageConnectionRepository ServerStorageConnectionRepository { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Saving first puts the server in the database before InitializeServerConnections runs,
        /// and the added event is published last.
        /// </summary>
        public override void AddEntity(Server entity)
        {
            ContextManager.Entry(entity).State = EntityState.Added;
            ContextManager.SaveChanges();

            // Create server storage connection for the new server.
            ServerStorageConnectionRepository.InitializeServerConnections(entity);

            EventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Server>(entity));
        }

        public IEnumerable<Server> GetEntitiesNotPersisted()
        {
            // Uses a separate context so only the servers stored in the database are returned.
            using (ContextManager context = new ContextManager())
            {
                // ToList runs the query before the temporary context is disposed at the end of the
                // using block.
                return context.Servers.ToList();
            }
        }

        public override void ImportEntityCollection(IEnumerable<Server> entities, bool deletePreviousEntities)
        {
            // Channels are removed before the servers that hold them.
            if (deletePreviousEntities)
            {
                ContextManager.Set<Channel>().RemoveRange(ContextManager.Set<Channel>());
                ContextManager.Set<Server>().RemoveRange(ContextManager.Set<Server>());
            }

            // Each server is added and saved on its own call in ascending Index order; with an
            // empty list no SaveChanges runs here, even after removals.
            foreach (Server entity in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<Server>().Add(entity);
                ContextManager.SaveChanges();
            }
        }

        public override void DeleteAllEntities()
        {
            ContextManager.Set<Channel>().RemoveRange(ContextManager.Set<Channel>());
            ContextManager.Set<Server>().RemoveRange(ContextManager.Set<Server>());

            ContextManager.SaveChanges();
        }

        public override IEnumerable<Server> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }

        /// <summary>
        /// Returns the server's position in Index order counted from 1, or -1 when the server is
        /// null or not in the list; for servers ordered A, B, C, passing B gives 2.
        /// </summary>
        public int GetServerOneBasedIndex(Server server)
        {
            int serverId = -1;
            List<Server> servers = GetEntities().ToList();

            if (server != null)
            {
                for (int i = 0; i < servers.Count; i++)
                {
                    if (servers[i].Id == server.Id)
                    {
                        i = i + 1;
                        return i;
                    }
                }
            }
            return serverId;
        }

        public void AddChannelsForServer(Server server, int numberChannelsToBeAdded)
        {
            List<Channel> addedChannels = new List<Channel>();
            for (int i = 0; i < numberChannelsToBeAdded; i++)
            {
                // The number is recomputed each pass from the growing Channels count, so adding 2
                // channels to a server with 3 numbers them 4 and 5. Each new channel is visible
                // and uses the first metadata with MetadataType.None, and First throws if there is
                // none.
                Channel channel = new Channel { ChannelNumber = (server.Channels.Count + 1).ToString(), IsVisible = true,
                    TapeNameElement = ContextManager.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.None) } ;
                addedChannels.Add(channel);
                ContextManager.Channels.Add(channel);
                server.Channels.Add(channel);
            }
            // Tell the server that things has changed.
            ContextManager.Entry(server).State = EntityState.Modified;
            ContextManager.SaveChanges();

            // The wait cursor covers only the publish call and is cleared in finally even if
            // publishing throws.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                EventAggregator.PublishOnUIThreadAsync(new AddedChannelsToExistingServerEvent(server, addedChannels));
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        public void DeleteChannelsForServer(Server server, int numberChannelsToBeRemoved)
        {
            // Removed channels are collected so the event published after the save can list them.
            List<Channel> deletedChannels = new List<Channel>();
            for (int i = 0; i < numberChannelsToBeRemoved; i++)
            {
                // ChannelNumber is a string, so the order is by length and then by text: "10" sorts
                // above "9", and channel 10 is removed before channel 9.
                Channel channel = server.Channels.OrderByDescending(x => x.ChannelNumber.Length)
                    .ThenByDescending(x => x.ChannelNumber).First();
                deletedChannels.Add(channel);
                ContextManager.Channels.Remove(channel);
            }

            ContextManager.Entry(server).State = EntityState.Modified;
            ContextManager.SaveChanges();

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                EventAggregator.PublishOnUIThreadAsync(new DeletedChannelsFromExistingServerEvent(server, deletedChannels));
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        public bool ServerAlreadyExists(Server server)
        {
            // The server's own Id is excluded, so an existing server checked against its unchanged
            // address is not reported as a duplicate.
            return GetEntities().Any(x => x.ServerAddress == server.ServerAddress && x.Id != server.Id);
        }

        public void OrderChannelsByServer()
        {
            int index = 0;
            // Numbers channels from 0 across all servers in server Index order. Within each server
            // the order is by ChannelNumber's length and then its text, so "9" comes before "10".
            foreach (Server server in GetEntities())
            {
                foreach (Channel channel in server.Channels.OrderBy(x => x.ChannelNumber.Length).ThenBy(x => x.ChannelNumber))
                {
                    channel.Index = index;
                    index++;
                }
            }

            ContextManager.SaveChanges();
        }

        public void OrderChannelsByColor()
        {
            int index = 0;
            // The channels are loaded into memory first so the ColorComparer ordering runs in LINQ
            // to Objects rather than in the database query; indices run from 0 across all channels
            // regardless of server.
            foreach (Channel channel in ContextManager.Set<Channel>().ToList().OrderBy(x => x, new ColorComparer()))
            {
                channel.Index = index;
                index++;
            }

            ContextManager.SaveChanges();
        }

        public void OrderChannelsByName()
        {
            int index = 0;
            // Orders every channel across all servers by Name in the query and numbers them from 0
            // in that order.
            foreach (Channel channel in ContextManager.Set<Channel>().OrderBy(x => x.Name))
            {
                channel.Index = index;
                index++;
            }
            ContextManager.SaveChanges();
        }

        public void UpdateChannelNumberForServer(Server server, int newChannelNumber)
        {
            List<Channel> affectedChannels = new List<Channel>();

            bool isDeletingChannels = false;

            // Less channels.
            if (server.Channels.Count > newChannelNumber)
            {
                int channelsDiff = server.Channels.Count - newChannelNumber;
                for (int i = 0; i < channelsDiff; i++)
                {
                    Channel channel = server.Channels.Last();
                    affectedChannels.Add(channel);
                    ContextManager.Channels.Remove(channel);
                }

                isDeletingChannels = true;
            }

            // More channel's
            else
            {
                int channelsDiff = newChannelNumber - server.Channels.Count;
                for (int i = 0; i < channelsDiff; i++)
                {
                    // New channels are numbered from the current count as in AddChannelsForServer:
                    // 4 channels set to 6 adds channels 5 and 6.
                    Channel channel = new Channel
                    {
                        ChannelNumber = (server.Channels.Count + 1).ToString(),
                        IsVisible = true,
                        TapeNameElement =
                            ContextManager.KeyValueMetadatas.First(x => x.MetadataType == MetadataType.None)
                    };
                    affectedChannels.Add(channel);
                    ContextManager.Channels.Add(channel);
                    server.Channels.Add(channel);
                }
            }

            // Tell the server that things has changed.
            ContextManager.Entry(server).State = EntityState.Modified;

            ContextManager.SaveChanges();

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // isDeletingChannels picks which event carries affectedChannels.
                if (isDeletingChannels)
                {
                    EventAggregator.PublishOnUIThreadAsync(new DeletedChannelsFromExistingServerEvent(server, affectedChannels));
                }
                else
                {
                    EventAggregator.PublishOnUIThreadAsync(new AddedChannelsToExistingServerEvent(server, affectedChannels));
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion
    }
}
