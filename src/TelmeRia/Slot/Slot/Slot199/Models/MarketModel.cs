using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// The market as the server last gave it: the currency the player holds, the cards on sale and the features
    /// bought.
    /// </summary>
    public class MarketModel
    {
        public int CurrencyValue { get; set; }

        public List<CardModel> CardModels { get; } = new List<CardModel>();

        public List<FeatureModel> FeatureModels { get; } = new List<FeatureModel>();
    }
}
