/*
 * Singleton screen that holds the bindable channel list. It sorts channels by server, colour or
 * name, switches to a minimized view, expands or collapses the selected channels, and selects
 * channels from a given collection.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Interfaces
{
    [Singleton]
    public interface IChannelManagerViewModel : IScreen
    {
        BindableCollection<IChannelViewModel> ChannelCollection { get; set; }
        bool AreAllChannelsSelected { get; set; }

        uint FilesBeingWritten { get; set; }

        bool IsChannelSorterOpen { get; set; }
        bool IsMinimizedViewActive { get; set; }

        /// <summary>
        /// CanExpandSelectedChannels and CanCollapseSelectedChannels guard the same-named methods
        /// by Caliburn.Micro convention.
        /// </summary>
        bool CanExpandSelectedChannels { get; }

        bool CanCollapseSelectedChannels { get;  }

        void OrderChannelsByServer();

        void OrderChannelsByColor();

        void OrderChannelsByName();

        void SwitchBetweenChannelViews();

        void ExpandSelectedChannels();
        void CollapseSelectedChannels();

        void SelectChannels(ICollection<Channel> channels);

        double MainUiMetadataProfileWidth { get; }

        double MainUiMetadataProfileHeight { get; }
    }
}
