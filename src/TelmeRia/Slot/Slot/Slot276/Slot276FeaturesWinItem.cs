namespace TelmeRia.Slot.Slot.Slot276
{
    /// <summary>
    /// The coins the free-spins features won, which the footer's total win and the balance show.
    /// </summary>
    public class Slot276FeaturesWinItem
    {
        public double FeatureWin { get; set; }
    }
}
