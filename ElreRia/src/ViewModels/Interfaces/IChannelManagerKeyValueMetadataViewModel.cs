/*
 * Screen for one key-value metadata entry in the channel manager. It exposes the entry's editable
 * value, a tooltip, a background brush, a counter-type flag, a character limit for values and the
 * metadata profile repository.
 */
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelManagerKeyValueMetadataViewModel : IScreen
    {
        IMetadataProfileRepository MetadataProfileRepository { get; }
        IKeyValueMetadata KeyValueMetadata { get; }

        int MaxCharsMetadataValue { get; }

        bool IsCounterType { get; }
        string ValueTooltip { get; }
        string Value { get; set; }
        string Name { get; }
        Brush BackgroundColor { get; }
    }
}
