/*
 * Naming view model for clipnaming that adds a settable name-error flag.
 */
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IClipnamingViewModel : INamingViewModel<Clipnaming, ClipnamingElement>
    {
        bool HasNameError { get; set; }
    }
}
