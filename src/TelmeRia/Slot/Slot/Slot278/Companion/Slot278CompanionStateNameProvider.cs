/*
 * Builds companion state-machine event names from a level index; every name embeds the index, and
 * the reel and progress reactions extend the idle name with a suffix.
 */
namespace TelmeRia.Slot.Slot.Slot278.Companion
{
    public class Slot278CompanionStateNameProvider : ISlot278CompanionStateNameProvider
    {
        private readonly int _levelIndex;

        public Slot278CompanionStateNameProvider(int levelIndex)
        {
            _levelIndex = levelIndex;
        }

        public string Idle => $"idle_gift_at_{_levelIndex}";
        public string ReactToReels => Idle + "_react_to_reels";
        public string ReactToProgress => Idle + "_react_to_trail";
        public string ReactToUpgrade => $"reaction_gift_at_{_levelIndex}";
    }
}
