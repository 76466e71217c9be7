/*
 * Named icon ids compared against raw ids elsewhere: scatter, burning wilds, the X1 to X3 wild
 * levels in plain, animated-wild and animated-scatter forms, and exploding wilds.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot108
{
    internal class Slot108Constants
    {
        public const int ScatterId = 11;
        
        public const int SmallBurningWildId = 12;
        public const int BigBurningWildId = 13;
        
        public static readonly IList<int> BurningWildIconIds = new List<int>
        {
            BigBurningWildId, 
            SmallBurningWildId
        };

        /// <summary>
        /// X1 is 0 while X2 and X3 are 14 and 15. The one-step upgrade in the id manager works
        /// because each X2 and X3 pair is adjacent, such as 14 to 15 and 17 to 18.
        /// </summary>
        public const int X1WildId = 0;
        public const int X2WildId = 14;
        public const int X3WildId = 15;

        public const int X1WildIdAnimatedWild = 16;
        public const int X2WildIdAnimatedWild = 17;
        public const int X3WildIdAnimatedWild = 18;

        public const int X1WildIdAnimatedScatter = 19;
        public const int X2WildIdAnimatedScatter = 20;
        public const int X3WildIdAnimatedScatter = 21;
        
        public const int SmallExplodingWildId = 22;
        public const int BigExplodingWildId = 23;
    }
}
