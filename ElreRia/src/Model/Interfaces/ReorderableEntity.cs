namespace ElreRia.Model.Interfaces
{
    /// <summary>
    /// Base of record profiles, tiers and targets, which the user can reorder.
    /// </summary>
    public abstract class ReorderableEntity : OrderedEntity, IReorderableEntity
    {
    }
}
