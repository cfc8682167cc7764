/*
 * Exposes the channel element behind a view model, read-only.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public interface IHaveChannelElement
    {
        Model.Interfaces.IChannel ChannelElement { get; }
    }
}
