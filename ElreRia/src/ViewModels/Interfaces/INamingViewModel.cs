/*
 * Collapsible entity view model for a naming scheme. It offers system, separator, template and
 * key-value naming elements to build from, plus the metadata profile repository and a friendly
 * warning text about the entity.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The constraints tie each naming type to its element type through BaseNaming, as Clipnaming
    /// pairs with ClipnamingElement.
    /// </summary>
    public interface INamingViewModel<TBaseNaming, TMetadataElement> : ICollapsable, IEntityViewModel<TBaseNaming>
        where TMetadataElement : IMetadataElement
        where TBaseNaming : BaseNaming<TMetadataElement>
    {
        string Name { get; set; }

        IMetadataProfileRepository MetadataProfileRepository { get; set; }

        BindableCollection<INamingElementViewModel> SystemNamingElementViewModels { get; set; }
        BindableCollection<INamingElementViewModel> SeparatorNamingElementViewModels { get; set; }
        BindableCollection<TemplateElementViewModel> TemplateElementViewModels { get; set; }
        BindableCollection<IKeyValueMetadataNamingElementViewModel> KeyValueMetadataNamingElementViewModels { get; set; }
        string FriendlyEntityWarning { get; set; }
    }
}
