/*
 * Personal note repository that can look up one note by its Guid id.
 */
using System;
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IPersonalNoteRepository : IRepository< PersonalNote >
    {
        PersonalNote GetPersonalNote(Guid personalNoteId);
    }
}
