/*
 * Names single date parts and whole-date orderings, such as YYYYMMDD, as members.
 */
namespace ElreRia.Model.Interfaces
{
    public enum Date
    {
        DD,
        DDD,
        MM,
        MMM,
        YY,
        YYYY,
        YYMMDD,
        MMDDYY,
        YYYYMMDD,
        DDMMYY,
        DDMMYYYY,
        MMDDYYYY,
    }
}
