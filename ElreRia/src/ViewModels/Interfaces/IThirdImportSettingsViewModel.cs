/*
 * Declares an import wizard page that runs ImportSettings and reports status through an icon and a
 * message. It exposes the imported database and flags for importing and restarting.
 */
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IThirdImportSettingsViewModel : IWizardPageViewModel
    {
        bool DeleteOldSettings { get; set; }
        BitmapSource ImportStatusIcon { get; set; }
        string ImportStatusMessage { get; }
        void ImportSettings();
        IDatabaseDto ImportedDatabase { get; }
        bool IsImporting { get; }
        bool IsRestarting { get; }
    }
}
