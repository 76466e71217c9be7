/*
 * Lists rate-us popup answers; Later comes first, so it is the default value.
 */
namespace ZALVETIA.Common.UserInterface.Popups.RateUsPopups
{
    public enum RateUsPopupResult
    {
        Later,
        RateNow,
        No
    }
}
