using System;
using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a file acceleration server; targets are linked from the target side.
    /// </summary>
    public class FileAccelerationServerDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool UseSecureConnection { get; set; }
        public FileAccelerationServerType Type { get; set; }
        public List<TargetDto> Targets { get; set; }
    }
}
