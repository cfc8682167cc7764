namespace ElreRia.Model.Interfaces
{
    /// <summary>
    /// Entity with a display position; lists of these are sorted by Index.
    /// </summary>
    public abstract class OrderedEntity : BaseEntity, IOrderedEntity
    {
        public int Index { get; set; }
    }
}
