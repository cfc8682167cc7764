namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page of the metadata profile.
    /// </summary>
    public interface IMetadataProfileSettingsViewModel : ISettingsViewModel
    {
    }
}
