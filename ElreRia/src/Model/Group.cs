using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// A named, coloured set of channels; a channel can be in several groups.
    /// </summary>
    public class Group : OrderedEntity, IGroup
    {
        public Group()
        {
            Channels = new List<Channel>();
        }

        public string Name { get; set; }
        public string BackgroundColor { get; set; }
        public virtual ICollection<Channel> Channels { get; set; }
    }
}
