/*
 * Screen for one key-value metadata entry in a profile: its id, key, value type and editable
 * value, and whether it shows in the main UI. It also has a counter-type flag and a background
 * colour picked from an Xceed colour list.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IKeyValueMetadataViewModel : IScreen
    {
        Guid Id { get; }
        KeyValueMetadata KeyValueMetadata { get; }
        string Value { get; set; }
        MetadataType MetadataKey { get; }

        MetadataValueType MetadataValueType { get; }

        bool ShowInMainUi { get; set; }

        bool IsCounterType { get; }

        ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> AvailableBackgroundColors { get; }
        Color BackgroundColor { get; set; }
    }
}
