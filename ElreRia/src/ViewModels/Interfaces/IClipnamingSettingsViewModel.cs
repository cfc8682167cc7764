namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the clip namings.
    /// </summary>
    public interface IClipnamingSettingsViewModel : ISettingsViewModel
    {
    }
}
