/*
 * A metadata element that belongs to at most one wild record naming, since its naming id is a
 * nullable Guid.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IWildRecordElement : IMetadataElement
    {
        Guid? WildRecordNamingId { get; set; }
        WildRecordNaming WildRecordNaming { get; set; }
    }
}
