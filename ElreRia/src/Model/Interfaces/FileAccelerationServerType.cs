/*
 * Lists kinds of file acceleration server, with Aspera as the only member.
 */
namespace ElreRia.Model.Interfaces
{
    public enum FileAccelerationServerType
    {
        Aspera,
    }
}
