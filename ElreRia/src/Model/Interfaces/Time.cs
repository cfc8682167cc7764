/*
 * Which clock parts a time value shows, from hours alone to hours, minutes and seconds.
 */
namespace ElreRia.Model.Interfaces
{
    public enum Time
    {
        HH,
        MM,
        SS,
        HHMM,
        HHMMSS
    }
}
