namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The settings page that hosts the import wizard and the export page.
    /// </summary>
    public interface IImportExportSettingsViewModel : INamedViewModel
    {
        IImportSettingsViewModel ImportSettingsViewModel { get; }
        IExportSettingsViewModel ExportSettingsViewModel { get; }
    }
}
