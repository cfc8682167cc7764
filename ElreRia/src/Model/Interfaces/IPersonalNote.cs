/*
 * Named, ordered note with a message, author and creation date.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IPersonalNote : IOrderedEntity, INamedEntity
    {
        string Message { get; set; }
        string Author { get; set; }
        DateTime CreationDate { get; set; }
    }
}
