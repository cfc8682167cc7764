/*
 * Declares a view model for a PersonalNote entity, with a bindable name, message and author.
 */
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IPersonalNoteViewModel : IEntityViewModel<PersonalNote>
    {
        string Name { get; set; }
        string Message { get; set; }
        string Author { get; set; }
    }
}
