using TelmeRia.Slot.Slot.Slot197.Minigame;

namespace TelmeRia.Slot.Slot.Slot197
{
    /// <summary>
    /// Helps to get prize item state os it's exist
    /// </summary>
    internal interface IPrizeStateHelper
    {
        /// <summary>
        /// State ids for coins, mystery and free-spins prizes. GetStateFromPrize may return null,
        /// so callers must handle null. Jackpot state and id are both found from the prize value,
        /// so the two lookups must agree for the same value. The feature type for a prize is also
        /// taken from the prize object.
        /// </summary>
        string CoinsStateId { get; }
        string MysteryStateId { get; }
        string FreeSpinsStateId { get; }

        /// <summary>
        /// Get prize object behavior
        /// </summary>
        /// <param name="prize"> Prize object </param>
        /// <returns>Behavior object</returns>
        Slot197PrizeItem GetItemValueFromPrize(Slots.Common.API.Model.Machine.WheelPrize prize);

        /// <summary>
        /// Get prize object state or NULL
        /// </summary>
        /// <param name="prize">Prize object</param>
        /// <returns>State string or NULL</returns>
        string GetStateFromPrize(Slots.Common.API.Model.Machine.WheelPrize prize);

        /// <summary>
        /// Get jackpot prize item state id
        /// </summary>
        /// <param name="value">Value of prize</param>
        /// <returns>State string</returns>
        string GetJackpotState(double value);

        /// <summary>
        /// Get Jackpot id by value
        /// </summary>
        /// <param name="value">Value of prize</param>
        /// <returns>prize id</returns>
        int GetJackpotIdByValue(double value);

        /// <summary>
        /// Get feature type for prize.
        /// </summary>
        /// <param name="prize">Prize object (add item)</param>
        Slots.Common.API.Model.Machine.RandomFeatureType GetFeatureTypeForWheelPrize(Slots.Common.API.Model.Machine.WheelPrize prize);
    }
}
