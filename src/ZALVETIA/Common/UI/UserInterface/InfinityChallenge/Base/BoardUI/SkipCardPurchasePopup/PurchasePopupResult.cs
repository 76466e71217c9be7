/*
 * Lists purchase outcomes; Undefined is the zero value, so unset results read as Undefined.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.SkipCardPurchasePopup
{
    public enum PurchasePopupResult
    {
        Undefined,
        Purchased,
        UserCanceled,
        Error
    }
}
