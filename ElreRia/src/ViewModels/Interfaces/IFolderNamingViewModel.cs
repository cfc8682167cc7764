/*
 * Naming view model for folder naming that adds a settable name-error flag.
 */
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IFolderNamingViewModel : INamingViewModel<FolderNaming, FolderElement>
    {
        bool HasNameError { get; set; }
    }
}
