namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the storages.
    /// </summary>
    public interface IStorageSettingsViewModel : ISettingsViewModel
    {
    }
}
