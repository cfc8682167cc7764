/*
 * Naming repository for clip namings and their elements, with an extra call that updates a single
 * element without passing its naming.
 */
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services.Repository.Interfaces
{
    [Singleton]
    public interface IClipnamingRepository : INamingRepository< Clipnaming, ClipnamingElement >
    {
        void UpdateClipNamingElement( ClipnamingElement clipnamingElement );
    }
}
