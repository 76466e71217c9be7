/*
 * Configures the alternative free spins background sound with two track names. It adds LowSound,
 * which plays the low_sound state for the given sound index (0 by default).
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using TelmeRia.Slot.SlotCommon;

    internal class Slot80FreeSpinsBgSoundComponent : AlternativeCustomFreeSpinsBgSoundComponent
    {
        private const string LOW_SOUND_STATE = "low_sound";

        public Slot80FreeSpinsBgSoundComponent()
            : base("sound", "default", new[] { "reels_freespins", "reels_freespins_silly" })
        {
        }

        public void LowSound(int soundIndex = 0)
        {
            PlayFreeSpinsBgSound(LOW_SOUND_STATE, soundIndex);
        }
    }
}
