/*
 * Exposes the naming element behind a view model, read-only.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public interface IHaveNamingElement
    {
        Model.Interfaces.INamingElement NamingElement { get; }
    }
}
