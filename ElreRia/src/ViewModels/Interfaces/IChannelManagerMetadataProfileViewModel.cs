/*
 * Screen showing a metadata profile in the channel manager as a bindable collection of per-entry
 * view models, plus a visibility flag.
 */
using Caliburn.Micro;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelManagerMetadataProfileViewModel : IScreen
    {
        bool IsVisible { get; }

        IMetadataProfileRepository MetadataProfileRepository { get; }

        BindableCollection<IChannelManagerKeyValueMetadataViewModel> KeyValueMetadataCollection { get; }
    }
}
