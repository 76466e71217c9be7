/*
 * String keys naming the regular and free spins reel sound models.
 */
namespace TelmeRia.Shared.Slot.SoundsComponents
{
    public static class ReelSoundModelType
    {
        public const string Regular = "RegularSounds";
        public const string FreeSpin = "FreeSpinsSounds";
    }
}
