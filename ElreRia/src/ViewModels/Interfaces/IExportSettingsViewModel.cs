/*
 * Singleton screen that exports settings to a path chosen with BrowseExportSettingsFile, showing
 * progress through IsExporting, a message and an icon. CanExportSettings guards ExportSettings by
 * Caliburn.Micro convention.
 */
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IExportSettingsViewModel : IScreen
    {
        BitmapSource ExportStatusIcon { get; set; }

        bool IsExporting { get; set; }

        bool CanExportSettings { get; }

        void ExportSettings();

        string ExportStatusMessage { get; set; }
        string ExportSettingsFileFullPath { get; set; }

        void BrowseExportSettingsFile();
    }
}
