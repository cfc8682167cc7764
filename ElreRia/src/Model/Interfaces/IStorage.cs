/*
 * Named, ordered storage location: path, credentials, Generic or Avid type, a threshold limit, a
 * monitoring flag and the targets linked to it.
 */
using System.Collections.Generic;
using ElreRia.Services.Repository;

namespace ElreRia.Model.Interfaces
{
    public interface IStorage : INamedEntity, IOrderedEntity
    {
        bool IsMonitored { get; set; }
        string FullPath { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        StorageType StorageType { get; set; }
        int ThresholdLimit { get; set; }
        ICollection< Target > Targets { get; set; }
    }
}
