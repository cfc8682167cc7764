/*
 * Channel repository with an extra call that saves a changed channel name.
 */
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IChannelRepository : IRepository< Channel >
    {
        void UpdateChannelName( Channel channel );
    }
}
