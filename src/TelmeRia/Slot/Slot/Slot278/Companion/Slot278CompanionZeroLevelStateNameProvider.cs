/*
 * Fixed, index-free state names for the companion's level 0, used in place of the indexed names of
 * higher levels.
 */
namespace TelmeRia.Slot.Slot.Slot278.Companion
{
    public class Slot278CompanionZeroLevelStateNameProvider : ISlot278CompanionStateNameProvider
    {
        public string Idle => "idle_base_1";
        public string ReactToReels => "idle_base_react_to_reels";
        public string ReactToProgress => "idle_base_react_to_trail";
        public string ReactToUpgrade => string.Empty;
    }
}
