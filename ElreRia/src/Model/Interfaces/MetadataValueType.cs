/*
 * How an element's value is formed; Fixed is 0, so it is the default.
 */
namespace ElreRia.Model.Interfaces
{
    public enum MetadataValueType
    {
        Fixed,
        Counter,
        FreeLabel,
    };
}
