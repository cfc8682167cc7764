/*
 * Named record profile with validity and changed flags, its tiers and channels; it implements
 * IReorderableEntity rather than IOrderedEntity.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IRecordProfile : INamedEntity, IReorderableEntity
    {
        bool IsValid { get; set; } 
        bool Changed { get; set; }

        ICollection<Tier> Tiers { get; set; }
        ICollection< Channel > Channels { get; set; } 
    }
}
