namespace ZALVETIA.Common.UI.UserInterface.ColumbusStrike.PaymentPage
{
    /// <summary>
    /// What IBoosterPaymentPagePopup closes with; no part reads any field of it.
    /// </summary>
    public class BuyBoosterResult
    {
    }
}
