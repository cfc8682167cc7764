/*
 * Event message carrying one Clipnaming instance, set once in the constructor, for subscribers of
 * this update.
 */
using ElreRia.Model;

namespace ElreRia.Events
{
    public class ClipNamingIsValidUpdatedEvent
    {
        public Clipnaming ClipNaming { get; private set; }

        public ClipNamingIsValidUpdatedEvent(Clipnaming clipNaming)
        {
            ClipNaming = clipNaming;
        }
    }
}
