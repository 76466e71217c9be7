namespace ZALVETIA.Common.Model.TimeTravelBonus
{
    /// <summary>
    /// The time travel bonus payment page shown to the player, as the payments writer reports it; no part
    /// reads a member of it.
    /// </summary>
    public class TtbPaymentInfo
    {
    }
}
