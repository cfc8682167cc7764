using System;
using System.Collections.Generic;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of an Interplay server; targets are linked from the target side.
    /// </summary>
    public class InterplayServerDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool UseSecureConnection { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Workgroup { get; set; }
        public string BaseFolder { get; set; }
        public List<TargetDto> Targets { get; set; }
    }
}
