namespace ElreRia.Model.Interfaces
{
    /// <summary>
    /// Ordered entity whose Index the repository hands out when it is added.
    /// </summary>
    public interface IReorderableEntity : IOrderedEntity
    {
    }
}
