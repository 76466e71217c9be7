/*
 * Supplies the local time zone, and the current local time with its offset, as strings.
 */
namespace ClientLibraries.Common.TimeZoneFormatter
{
    public interface ITimeZoneFormatter
    {
        string GetTimeZone();

        string GetLocalTimeWithOffset();
    }
}
