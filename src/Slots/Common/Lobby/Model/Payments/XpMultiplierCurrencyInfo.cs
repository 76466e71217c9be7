/*
 * Extends CurrencyInfoBase with a cost and a duration in minutes.
 */
namespace Slots.Common.Lobby.Model.Payments
{
    public class XpMultiplierCurrencyInfo : CurrencyInfoBase
    {
        public double cost { get; set; }
        public int durationInMinutes { get; set; }
    }
}
