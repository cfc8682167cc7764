/*
 * Screen for one channel's server settings: a tape name with its key-value metadata, a clipnaming
 * choice, a colour, on and SOAP-active flags, and the recorder's core state. It can validate the
 * tape name and pause or resume the channel, and must be disposed.
 */
using System;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelServerViewModel : IScreen, IDisposable
    {
        Channel Channel { get; }
        string Name { get; set; }
        string TapeName { get; set; }
        bool IsVisible { get; set; }

        bool HasValidationErrors { get; }
        nsCoreState RecorderState { get; }

        /// <summary>
        /// The event aggregator and the channel repository are settable, so they can be assigned
        /// after construction.
        /// </summary>
        IEventAggregator EventAggregator { get; set; }
        IChannelRepository ChannelRepository { get; set; }

        BindableCollection<KeyValueMetadata> TapeNameKeyValueMetadataCollection { get; set; }
        KeyValueMetadata TapeNameKeyValueMetadata { get; set; }
        BindableCollection<Clipnaming> ClipnamingCollection { get; set; }
        Clipnaming ChannelClipnaming { get; set; }

        Color BackgroundColor { get; set; }

        bool IsChannelSoapActive { get; set; }
        bool IsChannelOn { get; set; }

        bool ExecuteResumeChannel();

        bool ExecutePauseChannel();

        bool ValidateTapeName();
    }
}
