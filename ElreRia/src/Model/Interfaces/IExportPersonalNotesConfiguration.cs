/*
 * Export options, marked Singleton: the target file path and the personal notes to export, held in
 * a Caliburn.Micro bindable collection that raises change notifications.
 */
using Caliburn.Micro;

using ElreRia.Utils;

namespace ElreRia.Model.Interfaces
{
    [ Singleton ]
    public interface IExportPersonalNotesConfiguration
    {
        string ExportFileFullPath { get; set; }
        BindableCollection< ExportPersonalNote > ExportPersonalNoteCollection { get; set; }
    }
}
