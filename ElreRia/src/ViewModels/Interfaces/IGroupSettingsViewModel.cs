namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the channel groups.
    /// </summary>
    public interface IGroupSettingsViewModel : ISettingsViewModel
    {
    }
}
