/*
 * Fixed game parameters for slot 171: reel and line counts, progression and jackpot identifiers, a
 * sticky wild and scatter icons, and level-change animation timing.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot171
{
    internal class Slot171Constants
    {
        public const int ReelCount = 5;
        public const int LineCount = 4;

        public const int BreakingTilesProgressionLength = 20;
        public const int BreakingTilesProgressionId = 3;
        
        public static readonly IList<int> JackpotProgressiveIds = new [] { 0, 1, 2 };
        public const int JackpotsCount = 3;
        
        public const int StickyWildIconId = 20;
        public static readonly List<int> ScatterIconIds = new List<int> { 1, 18 };
        
        /// <summary>
        /// Slot171RegularAnimationComponent uses this as the length of the pause before the first
        /// line animation after a bonus.
        /// </summary>
        public const int NewLevelAnimationDelay = 2000;
        public const int NewLevelAnimationBlinkCount = 2;
        public const int NewLevelAnimationBlinkDelay = 500;
    }
}
