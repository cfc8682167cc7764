using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a folder naming; its elements travel as FolderElementDtos.
    /// </summary>
    public class FolderNamingDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public bool IsValid { get; set; }
        public List<FolderElementDto> MetadataElements { get; set; }
        public List<TargetDto> Targets { get; set; }
    }
}
