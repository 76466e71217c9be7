namespace ZALVETIA.Common.Model.TimeTravelBonus
{
    /// <summary>
    /// The time travel bonus payment page shown to the player, as the payments writer reports it; nothing in
    /// the build reads a member of it (TtbHistoryUiControl, left out, reads its CurrencyInfos).
    /// </summary>
    public class TtbPaymentInfo
    {
    }
}
