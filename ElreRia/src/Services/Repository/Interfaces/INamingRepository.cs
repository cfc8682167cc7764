/*
 * Generic repository for a naming type and its element type: the naming must derive from
 * BaseNaming over that element type, and the element must implement IMetadataElement. Besides
 * whole namings, it removes or updates one element inside a given naming, lists the elements of
 * all namings, and imports elements in bulk.
 */
using System.Collections.Generic;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.Services.Repository.Interfaces
{
    public interface INamingRepository<TBaseNaming, TMetadataElement> 
        : IRepository<TBaseNaming> where TBaseNaming : BaseNaming<TMetadataElement> 
                                   where TMetadataElement : IMetadataElement
    {
        void RemoveMetadataElement(TBaseNaming naming, TMetadataElement metadataElement);
        void UpdateMetadataElement(TBaseNaming naming, TMetadataElement metadataElement);
        IEnumerable<TMetadataElement> GetAllMetadataElements();
        void ImportElements(IEnumerable<TMetadataElement> elements);
    }
}
