using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// A file acceleration server that targets can send their files through.
    /// </summary>
    public class FileAccelerationServer : OrderedEntity, IFileAccelerationServer
    {
        public FileAccelerationServer()
        {
            Targets = new List<Target>();
        }

        public string Name { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool UseSecureConnection { get; set; }
        public FileAccelerationServerType Type { get; set; }
        public virtual ICollection<Target> Targets { get; set; }
    }
}
