namespace Slots.Common.Lobby.Model.Payments
{
    /// <summary>
    /// A coins package of a payment page: the coins it gives and its price in dollars.
    /// </summary>
    public class CoinsCurrencyInfo : CurrencyInfoBase
    {
        public bool mgapEnabled { get; set; }
        public long coins { get; set; }
        public double cost { get; set; }
    }
}
