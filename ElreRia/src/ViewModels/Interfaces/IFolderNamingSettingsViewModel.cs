namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the folder namings.
    /// </summary>
    public interface IFolderNamingSettingsViewModel : ISettingsViewModel
    {
    }
}
