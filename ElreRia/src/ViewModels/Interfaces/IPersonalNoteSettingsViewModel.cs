namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that lists the personal notes.
    /// </summary>
    public interface IPersonalNoteSettingsViewModel : ISettingsViewModel
    {
    }
}
