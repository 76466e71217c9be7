using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// What the market panel on the slot shows of the market: the currency held, the lowest card price (the panel
    /// lights up once the currency reaches it) and the features bought.
    /// </summary>
    public class MarketPanelModel
    {
        public long CurrentCurrencyValue { get; private set; }

        /// <summary>
        /// The lowest price of the cards on sale; 0 with no card on sale.
        /// </summary>
        public long MinCurrencyToBuyValue { get; private set; }

        public IList<FeatureModel> FeatureModels { get; private set; } = new List<FeatureModel>();

        public void Update(MarketModel marketModel)
        {
            CurrentCurrencyValue = marketModel.CurrencyValue;
            MinCurrencyToBuyValue = marketModel.CardModels.Select(card => card.Price).DefaultIfEmpty().Min();
            FeatureModels = marketModel.FeatureModels;
        }
    }
}
