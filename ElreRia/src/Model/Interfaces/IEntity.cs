/*
 * Base contract for stored entities, each keyed by a Guid.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IEntity
    {
        Guid Id { get; set; }
    }
}
