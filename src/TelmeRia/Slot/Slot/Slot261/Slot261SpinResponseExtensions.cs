using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot261
{
    /// <summary>
    /// Reads the scatter game's free-spins offers a spin response carries, by the features' naming
    /// rule (GetXFeature reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot261SpinResponseExtensions
    {
        public const string MiniGameFreeSpinsTriggerType = "MINI_GAME_FREE_SPINS_FEATURE";

        public static IList<Slot261MiniGameFreeSpinsItem> GetMiniGameFreeSpinsFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot261MiniGameFreeSpinsItem>(MiniGameFreeSpinsTriggerType);
        }
    }
}
