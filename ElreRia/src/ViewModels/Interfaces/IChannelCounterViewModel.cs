/*
 * Shape of a channel counter: its key-value metadata, a name, and start and next values, all held
 * as settable strings.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelCounterViewModel
    {
        IKeyValueMetadata KeyValueMetadata { get; set; }
        string Name { get; set; }
        string StartValue { get; set; }
        string NextValue { get; set; }
    }
}
