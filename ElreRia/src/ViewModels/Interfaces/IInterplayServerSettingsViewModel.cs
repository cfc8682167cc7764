namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the asset-management servers.
    /// </summary>
    public interface IInterplayServerSettingsViewModel : ISettingsViewModel
    {
    }
}
