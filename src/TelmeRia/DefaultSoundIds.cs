/*
 * Sound identifier strings for slot audio, plus format patterns that build ids from indices.
 */
namespace TelmeRia
{
    public class DefaultSoundIds
    {
        public const string Sound = "sound";
        public const string FadeOut = "fade_out";
        public const string StopSound = "stop_sound";
        /// <summary>
        /// Unlike the other ids this one is camel case, so it must be matched exactly as written.
        /// </summary>
        public const string AnticipationStart = "anticipationStart";

        /// <summary>
        /// Takes two arguments, e.g. string.Format(AnticipationSoundPattern, 2, 1) gives
        /// "anticipationSound_2_1".
        /// </summary>
        public const string AnticipationSoundPattern = "anticipationSound_{0}_{1}";

        public const string FreeSpinsBackgroundId = "free_spins_bg";
        public const string ReSpinsBackgroundId = "respin_background";


        public const string ReelsFreeSpinsId = "reels_free_spin";
        public const string FsBackSoundId = "fs_bg_sound";

        public const string ReelSpinsSound = "reels_spin";
        public const string ReelSpinsSound0 = "reels_spin_0";
        public const string ReelSpinsSound1 = "reels_spin_1";
        public const string ReelSpinsSound2 = "reels_spin_2";

        public const string RandomPattern = "random_{0}";
        /// <summary>
        /// Example: index 4 gives "icon_4_sound".
        /// </summary>
        public const string IconSoundPattern = "icon_{0}_sound";
    }
}
