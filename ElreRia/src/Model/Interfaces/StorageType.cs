/*
 * Kind of storage; Generic is 0, so a new storage defaults to it.
 */
namespace ElreRia.Model.Interfaces
{
    public enum StorageType
    {
        Generic,
        Avid,
    }
}
