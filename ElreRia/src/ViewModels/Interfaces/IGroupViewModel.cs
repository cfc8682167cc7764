/*
 * Entity view model for a channel group: its name, background colour and channels.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IGroupViewModel : IEntityViewModel<Group>
    {
        string Name { get; set; }

        Color BackgroundColor { get; set; }

        ICollection<Channel> Channels { get; set; }
    }
}
