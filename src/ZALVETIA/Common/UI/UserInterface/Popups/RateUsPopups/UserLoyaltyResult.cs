/*
 * Three loyalty outcomes; LoyalToRate is 0, so it is the default.
 */
namespace ZALVETIA.Common.UI.UserInterface.Popups.RateUsPopups
{
    public enum UserLoyaltyResult
    {
        LoyalToRate,
        NotLoyalToRate,
        Undefined
    }
}
