/*
 * A metadata element that belongs to at most one clip naming, since its naming id is a nullable
 * Guid.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IClipnamingElement : IMetadataElement
    {
        Guid? ClipnamingId { get; set; }
        Clipnaming Clipnaming { get; set; }
    }
}
