/*
 * Adds to the shared naming repository base a way to save one edited clip naming element and
 * announce the change.
 */
using System.Data;
using System.Data.Entity;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class ClipnamingRepository : BaseNamingRepository<Clipnaming, ClipnamingElement>, IClipnamingRepository
    {
        public ClipnamingRepository(IContextManager contextManager, IEventAggregator eventAggregator)
            : base(contextManager, eventAggregator) { }

        public void UpdateClipNamingElement(ClipnamingElement clipnamingElement)
        {
            // Setting the state to Modified attaches the element if the shared context does not
            // track it, and makes the save write all of its properties.
            ContextManager.Entry(clipnamingElement).State = EntityState.Modified;
            ContextManager.SaveChanges();
            EventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<ClipnamingElement>(clipnamingElement));
        }
    }
}
