namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the record profiles.
    /// </summary>
    public interface IRecordProfileSettingsViewModel : ISettingsViewModel
    {
    }
}
