/*
 * One metadata element of a clipnaming. Its nullable ClipnamingId lets it exist unattached.
 */
using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    public class ClipnamingElement : BaseMetadataElement, IClipnamingElement
    {
        public Guid? ClipnamingId { get ; set ; }
        public virtual Clipnaming Clipnaming { get; set; }
    }
}
