namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page of the wild record naming; reached by navigation, not from the menu.
    /// </summary>
    public interface IWildRecordNamingSettingsViewModel : ISettingsViewModel
    {
    }
}
