using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// View-model over a Storage entity, including its access credentials.
    /// </summary>
    public interface IStorageViewModel : IEntityViewModel<Storage>
    {
        bool IsMonitored { get; set; }
        string Name { get; set; }
        string FullPath { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        StorageType StorageType { get; set; }

        /// <summary>
        /// Is used in the SettingsViewModel to determine if the PromptToMonitorStorage
        /// should be shown. Avoids showing it when the user creates the first Storage which
        /// will always be Monitored
        /// </summary>
        bool StorageWasCreatedInThisSession { get; set; }

        /// <summary>
        /// Guards the prompt asking whether to monitor this storage.
        /// </summary>
        bool CanPromptToMonitorStorage { get; }
    }
}
