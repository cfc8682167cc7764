using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory.Interfaces
{
    /// <summary>
    /// Builds the view model of each personal note on the personal note settings page.
    /// </summary>
    public interface IPersonalNoteViewModelFactory : IViewModelFactory<PersonalNote, IPersonalNoteViewModel, IPersonalNoteRepository>
    {
    }
}
