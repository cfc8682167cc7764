/*
 * Options for importing settings from a file: the source path, whether old settings are deleted
 * first, and one flag for each settings category to import.
 */
namespace ElreRia.Model
{
    #region

    using Interfaces;

    #endregion

    public class ImportSettingsConfiguration : IImportSettingsConfiguration
    {
        public ImportSettingsConfiguration()
        {
            // Deleting old settings is on by default; every category flag starts false, as bool
            // defaults do.
            DeleteOldSettings = true;
        }

        public bool DeleteOldSettings { get; set; }
        public string ImportFileFullPath { get; set; }

        public bool IsServersSelected { get; set; }
        public bool IsStoragesSelected { get; set; }
        public bool IsRecordProfilesSelected { get; set; }
        public bool IsMetadataProfileAndNamingsSelected { get; set; }
        public bool IsPersonalNotesSelected { get; set; }
        public bool IsGeneralSettingsSelected { get; set; }
    }
}
