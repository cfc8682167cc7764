/*
 * Screen with a read-only display name.
 */
using Caliburn.Micro;

namespace ElreRia.ViewModels.Interfaces
{
    public interface INamedViewModel : IScreen
    {
        string Name { get; }
    }
}
