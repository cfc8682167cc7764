/*
 * Wraps a PersonalNote entity in a new view model, handing it the event aggregator and repository
 * that were given to the base constructor and read back through the base members.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class PersonalNoteViewModelFactory : BaseViewModelFactory<PersonalNote, IPersonalNoteViewModel, IPersonalNoteRepository>, IPersonalNoteViewModelFactory
    {
        public PersonalNoteViewModelFactory(IEventAggregator eventAggregator, IPersonalNoteRepository entityRepository) : base(eventAggregator, entityRepository)
        {
        }

        public override IPersonalNoteViewModel CreateViewModel(PersonalNote entity)
        {
            // No instance is cached, so every call returns a different view model object.
            return new PersonalNoteViewModel(EventAggregator, entity, EntityRepository);
        }
    }
}
