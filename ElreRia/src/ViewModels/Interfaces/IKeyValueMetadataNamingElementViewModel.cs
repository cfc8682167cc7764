/*
 * Naming-element screen for one key-value metadata entry. It offers a separator chosen from a
 * bindable list, an editable value, a background brush and a free-label flag.
 */
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IKeyValueMetadataNamingElementViewModel : INamingElementViewModel, IScreen, IHaveNamingElement
    {
        Separator Separator { get; set; }
        BindableCollection<Separator> Separators { get; }
        bool IsFreeLabel { get; }
        Brush BackgroundColor { get; }

        string Value { get; set; }
    }
}
