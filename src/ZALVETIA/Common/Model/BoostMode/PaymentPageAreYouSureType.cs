/*
 * Outcomes of a payment page are-you-sure prompt; None is zero and therefore the default.
 */
namespace ZALVETIA.Common.Model.BoostMode
{
    public enum PaymentPageAreYouSureType
    {
        None,
        SwitchToBoostedState,
        ContinueBuyCoins,
        NotDoAnything,
        NotDoAnythingBecauseOfToogleOn
    }
}
