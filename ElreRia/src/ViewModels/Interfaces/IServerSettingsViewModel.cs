namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the servers and their channels.
    /// </summary>
    public interface IServerSettingsViewModel : ISettingsViewModel
    {
    }
}
