using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// A storage location that targets write to; ThresholdLimit is the used-space percentage
    /// above which the storage is reported as full.
    /// </summary>
    public class Storage : OrderedEntity, IStorage
    {
        private const int DefaultThresholdLimit = 80;

        public Storage()
        {
            Targets = new List<Target>();
        }

        public string Name { get; set; }
        public bool IsMonitored { get; set; }
        public string FullPath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public StorageType StorageType { get; set; }
        public int ThresholdLimit { get; set; }
        public virtual ICollection<Target> Targets { get; set; }

        public static int GetDefaultThresholdLimit()
        {
            return DefaultThresholdLimit;
        }
    }
}
