namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// A feature the player has bought in the market, by type, and how many of it the player holds.
    /// </summary>
    public class FeatureModel
    {
        public string Type { get; set; }

        public int Count { get; set; }
    }
}
