/*
 * Event message carrying one metadata element, set once in its constructor and exposed through the
 * IHaveMetadataElement interface.
 */
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Events
{
    public class UpdatedTemplateElementEvent : IHaveMetadataElement
    {
        public UpdatedTemplateElementEvent(IMetadataElement metadataElement)
        {
            MetadataElement = metadataElement;
        }

        public IMetadataElement MetadataElement { get; private set; }
    }
}
