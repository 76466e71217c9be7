namespace TelmeRia.Slot.Slot.Slot164
{
    /// <summary>
    /// Slot164's scatter id rule as its wheel popup reads it: id / 8 (the wild-reel wheel's sector count) is the
    /// group the second wheel stops on, and groups 0, 1 and 2 are the two-, three- and four-slot free-spin sets
    /// that Slot164SlotSwitcher activates by that count (the active game zone).
    /// </summary>
    internal static class Slot164Helper
    {
        private const int WildReelWheelSectorsCount = 8;
        private const int MinReelsAmount = 2;

        public static int CalculateReelsAmountByScatterId(int scatterId)
        {
            return scatterId / WildReelWheelSectorsCount + MinReelsAmount;
        }
    }
}
