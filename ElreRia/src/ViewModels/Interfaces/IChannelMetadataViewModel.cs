/*
 * Shows metadata for one channel at a time: LoadChannel supplies the channel and UnloadChannel
 * releases it.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelMetadataViewModel
    {
        bool IsVisible { get; }
        IChannel Channel { get; }
        string ChannelName { get; }

        string NextClipname { get; }

        void LoadChannel(IChannel channel);
        void UnloadChannel();
    }
}
