/*
 * Carries the settings for one export: the target file path and the bindable list of note rows to
 * choose from.
 */
namespace ElreRia.Model
{
    #region

    using Caliburn.Micro;
    using Interfaces;

    #endregion

    public class ExportPersonalNotesConfiguration : IExportPersonalNotesConfiguration
    {
        public ExportPersonalNotesConfiguration()
        {
            // Created empty so callers can add rows without a null check; the public setter can
            // still replace the collection.
            ExportPersonalNoteCollection = new BindableCollection<ExportPersonalNote>();
        }

        public string ExportFileFullPath { get; set; }
        public BindableCollection<ExportPersonalNote> ExportPersonalNoteCollection { get; set; }
    }
}
