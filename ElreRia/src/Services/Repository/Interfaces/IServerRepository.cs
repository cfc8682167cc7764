/*
 * Server repository that also manages channels. It adds or removes a given number of channels for
 * a server, and reorders channels by server, colour or name. It also checks whether a server
 * already exists, gives a server's position counted from one, and lists servers not yet persisted.
 */
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [ Singleton ]
    public interface IServerRepository : IRepository< Server >, IHaveEntitiesNotPersisted< Server >
    {
        void AddChannelsForServer( Server server, int numberChannelsToBeAdded );
        void DeleteChannelsForServer( Server server, int numberChannelsToBeRemoved );
        bool ServerAlreadyExists( Server server );
        void OrderChannelsByServer();
        void OrderChannelsByColor();
        void OrderChannelsByName();
        int GetServerOneBasedIndex( Server server );
    }
}
