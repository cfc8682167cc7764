/*
 * Singleton settings screen that can navigate to a given server's settings.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IControllerSettingsViewModel : IScreen
    {
        void GoToServerSettings(Server server);
    }
}
