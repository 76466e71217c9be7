/*
 * Holds the jackpot popup scene path, its holder node names, and timing and counting values.
 */
namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot
{
    public static class JackpotConstants
    {
        public const string PopupPath = "slot/popups/jackpot/scene.object";

        public const string JackpotDarknessHolder = "jackpot_darkness";

        public const string TextHolder = "text";

        public const int JackpotProgressiveStateStartId = 1;
		public const int JackpotAnimationAdditionalDuration = 500;
		public const int WinningJackpotCountingTime = 2000;
        /// <summary>
        /// 30_000 is 30000 written with a C# digit separator.
        /// </summary>
        public const int CountingTime = 30_000;
        /// <summary>
        /// Unlike the int timings above, this value and the next are doubles.
        /// </summary>
        public const double CountingDelta = 1000;
        public const double DoNotCountUntil = 100;
    }
}
