namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the file acceleration servers.
    /// </summary>
    public interface IFileAccelerationServerSettingsViewModel : ISettingsViewModel
    {
    }
}
