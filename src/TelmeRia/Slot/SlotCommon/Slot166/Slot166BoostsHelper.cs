using System;

namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// Slot166's bonus boosts (a BonusBoostItem's type and value), as ProgressiveMiniGame166 undoes them: "WHEEL"
    /// unlocks the wheel its value names, "STARS" adds a star to the wheels' star sectors and "COINS" doubles their
    /// coin sectors.
    /// </summary>
    public static class Slot166BoostsHelper
    {
        private const string WheelBoostType = "WHEEL";
        private const string StarsBoostType = "STARS";

        /// <summary>
        /// This build's replay order (no file gives it): the order Slot166BoostComponent lists the boosts in.
        /// </summary>
        private static readonly string[] BoostsOrder =
        {
            GetBoostId(WheelBoostType, 1),
            GetBoostId(WheelBoostType, 2),
            GetBoostId("COINS", 1),
            GetBoostId(StarsBoostType, 1)
        };

        public static bool IsWheelBoost(string boostType) => boostType == WheelBoostType;

        public static bool IsStarsBoost(string boostType) => boostType == StarsBoostType;

        /// <summary>
        /// The boost's scene state name, named as the wheels' sector states are (ProgressiveWheelStateProvider): type
        /// and value in lower case, e.g. "wheel_2". This build's naming, as no scene is shipped.
        /// </summary>
        public static string GetBoostId(string boostType, double boostValue)
        {
            return $"{boostType}_{(int)boostValue}".ToLowerInvariant();
        }

        /// <summary>
        /// A boost's place in BoostsOrder; a boost not listed there comes first (-1).
        /// </summary>
        public static int GetPriority(string boostType, double boostValue)
        {
            return Array.IndexOf(BoostsOrder, GetBoostId(boostType, boostValue));
        }
    }
}
