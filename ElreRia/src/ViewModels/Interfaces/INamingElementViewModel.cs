/*
 * One draggable naming element with a key, tooltip and drag label; CanAddNamingElement guards
 * AddNamingElement by Caliburn.Micro convention.
 */
using Caliburn.Micro;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface INamingElementViewModel : IScreen, IHaveNamingElement
    {
        string Tooltip { get; }
        string Key { get; }
        string DragLabel { get; }
        IEventAggregator EventAggregator { get; }

        void AddNamingElement();

        bool CanAddNamingElement { get; }
    }
}
