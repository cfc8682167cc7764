using System;
using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a storage; targets are linked from the target side.
    /// </summary>
    public class StorageDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public bool IsMonitored { get; set; }
        public string FullPath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public StorageType StorageType { get; set; }
        public int ThresholdLimit { get; set; }
        public List<TargetDto> Targets { get; set; }
    }
}
