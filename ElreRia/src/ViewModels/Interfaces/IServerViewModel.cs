/*
 * Declares a Server view model with an address, a channel count, per-channel view models, and
 * pause-all and start-all actions.
 */
using Caliburn.Micro;
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IServerViewModel : IEntityViewModel<Server>
    {
        string ServerAddress { get; set; }
        int NumberOfChannels { get; set; }
        bool IsPauseAllStartAllVisible { get; }
        /// <summary>
        /// Caliburn.Micro treats these two Can properties as guards of the matching methods.
        /// </summary>
        bool CanPauseAllChannels { get; }
        bool CanStartAllChannels { get; }
        void PauseAllChannels();
        void StartAllChannels();
        BindableCollection<IChannelServerViewModel> ChannelServerViewModelCollection { get; set; }
    }
}
