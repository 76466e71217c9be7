/*
 * Carries the result of an extra-wheels purchase from the treasure hunt payment page. It holds a
 * PurchasePopupResult status, the referrer it came from and the number of extra wheels, all fixed
 * at construction.
 */
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.SkipCardPurchasePopup;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.PaymentPage
{
  public class BuyTreasureHuntExtraWheelsResult
  {
    /// <summary>
    /// Builds a result with Undefined status and zero extra wheels for the given referrer.
    /// </summary>
    public static BuyTreasureHuntExtraWheelsResult Undefined(
      TreasureHuntPaymentPageReferrer referrer)
    {
      return new BuyTreasureHuntExtraWheelsResult(PurchasePopupResult.Undefined, referrer, 0);
    }

    public PurchasePopupResult Status { get; }

    public int ExtraWheelsAmount { get; }

    public TreasureHuntPaymentPageReferrer Referrer { get; }

    public BuyTreasureHuntExtraWheelsResult(PurchasePopupResult status, TreasureHuntPaymentPageReferrer referrer, int extraWheelsAmount = 0)
    {
      this.Status = status;
      this.Referrer = referrer;
      this.ExtraWheelsAmount = extraWheelsAmount;
    }
  }
}
