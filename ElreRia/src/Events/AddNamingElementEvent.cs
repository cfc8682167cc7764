/*
 * Event message that carries one naming element, set once in its constructor and exposed through
 * IHaveNamingElement.
 */
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Events
{
    public class AddNamingElementEvent : IHaveNamingElement
    {
        public AddNamingElementEvent(INamingElement namingElement)
        {
            NamingElement = namingElement;
        }

        public INamingElement NamingElement { get; private set; }
    }

}
