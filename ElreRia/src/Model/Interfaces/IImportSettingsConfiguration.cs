/*
 * Options for one import, marked Singleton: the source file path, whether to delete existing
 * settings first, and one flag per category of settings to bring in; ImportDatabase receives it
 * alongside the snapshot.
 */
using ElreRia.Utils;

namespace ElreRia.Model.Interfaces
{
    [ Singleton ]
    public interface IImportSettingsConfiguration
    {
        bool DeleteOldSettings { get; set; }
        string ImportFileFullPath { get; set; }
        bool IsServersSelected { get; set; }
        bool IsStoragesSelected { get; set; }
        bool IsRecordProfilesSelected { get; set; }
        bool IsMetadataProfileAndNamingsSelected { get; set; }
        bool IsPersonalNotesSelected { get; set; }
        bool IsGeneralSettingsSelected { get; set; }
    }
}
