namespace Slots.Common.Lobby.Model.Payments
{
    public class CoinsCurrencyInfo
    {
        public bool mgapEnabled { get; set; }
    }
}
