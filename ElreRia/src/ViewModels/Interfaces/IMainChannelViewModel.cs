using Caliburn.Micro;

namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The main screen that the shell activates: the channel manager and the settings.
    /// </summary>
    public interface IMainChannelViewModel : IScreen
    {
    }
}
