namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that shows the space and connection status of every storage.
    /// </summary>
    public interface IStorageStatusSettingsViewModel : INamedViewModel
    {
    }
}
