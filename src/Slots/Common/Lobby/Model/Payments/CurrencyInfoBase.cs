namespace Slots.Common.Lobby.Model.Payments
{
    public class CurrencyInfoBase
    {
        /// <summary>The store's product that buys it.</summary>
        public string sku { get; set; }
    }
}
