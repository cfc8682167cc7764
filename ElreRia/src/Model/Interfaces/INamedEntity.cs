/*
 * Entity with a Guid id and a settable name.
 */
namespace ElreRia.Model.Interfaces
{
    public interface INamedEntity : IEntity
    {
        string Name { get; set; }
    }
}
