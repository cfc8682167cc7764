/*
 * Stores personal notes: returns them sorted by Index, finds one by Guid, and imports whole
 * collections in Index order.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class PersonalNoteRepository : BaseRepository<PersonalNote>, IPersonalNoteRepository
    {
        public PersonalNoteRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }

        /// <summary>
        /// Returns null when no note has the given Id.
        /// </summary>
        public PersonalNote GetPersonalNote(Guid personalNoteId)
        {
            return ContextManager.Set<PersonalNote>().FirstOrDefault(x => x.Id == personalNoteId);
        }

        /// <summary>
        /// Old notes are only marked for removal and are committed with the first note's save. Each
        /// later note is saved on its own, so an empty collection saves nothing.
        /// </summary>
        public override void ImportEntityCollection(IEnumerable<PersonalNote> entities, bool deletePreviousEntities)
        {
            if (deletePreviousEntities)
            {
                ContextManager.Set<PersonalNote>().RemoveRange(ContextManager.Set<PersonalNote>());
            }
            foreach (var personalNote in entities.OrderBy(x => x.Index))
            {
                ContextManager.Set<PersonalNote>().Add(personalNote);
                ContextManager.SaveChanges();
            }
        }

        public override IEnumerable<PersonalNote> GetEntities()
        {
            return base.GetEntities().OrderBy(x => x.Index);
        }
    }
}
