/*
 * Separator choices for naming elements; None is 0, so it is the default.
 */
namespace ElreRia.Model.Interfaces
{
    public enum Separator
    {
        None,
        Underscore,
        Dot,
        Hyphen,
        Backslash,
    }
}
