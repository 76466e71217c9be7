namespace TelmeRia.Slot.Slot.Slot134.Scatter
{
    /// <summary>
    /// Provides parameters for the "Wheel of Fortune" feature.
    /// </summary>
    public interface IWheelOfFortuneConfig
    {
        /// <summary>
        /// Coin multipliers for the wheel of fortune.
        /// </summary>
        float[] CoinsMultipliers { get; }
    }
}
