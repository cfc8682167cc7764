/*
 * Distinguishes clip naming, folder naming and wild naming kinds.
 */
namespace ElreRia.Model
{
    public enum NamingKind
    {
        ClipNaming,
        FolderNaming,
        WildNaming
    }
}
