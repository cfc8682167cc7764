/*
 * Entity that carries an integer Index alongside its Guid id.
 */
namespace ElreRia.Model.Interfaces
{
    public interface IOrderedEntity : IEntity
    {
        int Index { get; set; }
    }
}
