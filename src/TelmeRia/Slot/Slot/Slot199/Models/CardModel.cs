namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// A card on sale in the market: its price in the market's currency and the feature it gives.
    /// </summary>
    public class CardModel
    {
        public CardModel(int price, string featureType, int id)
        {
            Price = price;
            FeatureType = featureType;
            Id = id;
        }

        public int Id { get; }

        public int Price { get; set; }

        public string FeatureType { get; }
    }
}
