namespace Slots.Common.Lobby.Model.Payments
{
    public class XpMultiplierCurrencyInfo
    {
        public double cost { get; set; }
        public int durationInMinutes { get; set; }
    }
}
