using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// One element of a wild record naming; WildRecordNamingId is nullable, so an element may
    /// belong to no naming.
    /// </summary>
    public class WildRecordElement : BaseMetadataElement, IWildRecordElement
    {
        public Guid? WildRecordNamingId { get; set; }
        public virtual WildRecordNaming WildRecordNaming { get; set; }
    }
}
