namespace Slots.Common.Lobby.Model.Payments
{
    public class CoinsCurrencyInfo : CurrencyInfoBase
    {
        public bool mgapEnabled { get; set; }
    }
}
