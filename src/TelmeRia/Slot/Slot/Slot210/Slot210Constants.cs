/*
 * Fixed layout and id values for Slot210: five reels of four lines, where reels 1 and 3 are short
 * with three lines. It also holds the wild and four tall icon ids with their idle variants, icon
 * groups used by the enumerator and the flying-wild shuffle, scene holder names and free-spin
 * defaults.
 */
namespace TelmeRia.Slot.Slot.Slot210
{
    public class Slot210Constants
    {
        public const int ReelsCount = 5;
        public const int LinesCount = 4;
        /// <summary>
        /// Applies to the reels listed in ShortReels, which Slot210Helper shifts by half a symbol
        /// height.
        /// </summary>
        public const int ShortReelLinesCount = 3;
        public const int FirstShortReelIndex = 1;
        public const int MiddleReel = 2;
        public const int SecondShortReelIndex = 3;
        public const int TallIconHeight = 3;
        public const int TallIconWidth = 1;
        public const int WildIconId = 2;
        public const int BeastTallIconId = 4;
        public const int PrinceTallIconId = 6;
        public const int BeautyBlueTallIconId = 3;
        public const int BeautyWhiteTallIconId = 5;
        public const int AnimTallsOffset = 26;
        /// <summary>
        /// Each idle id is its tall id plus AnimTallsOffset, for example 3 + 26 = 29 and 6 + 26 =
        /// 32.
        /// </summary>
        public const int IdleBeautyBlueTallIconId = BeautyBlueTallIconId + AnimTallsOffset;
        public const int IdleBeautyWhiteTallIconId = BeautyWhiteTallIconId + AnimTallsOffset;
        public const int IdleBeastTallIconId = BeastTallIconId + AnimTallsOffset;
        public const int IdlePrinceTallIconId = PrinceTallIconId + AnimTallsOffset;

        /// <summary>
        /// Slot210IconEnumerator draws its random replacements for stripped initial icons from this
        /// pool.
        /// </summary>
        public static readonly int[] LowIconIds = { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
        /// <summary>
        /// Response cells holding these ids become landing targets for the flying wilds and are
        /// redrawn as WildIconId.
        /// </summary>
        public static readonly int[] IconsToWild = { 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28 };
        public static readonly int[] ShortReels = { 1, 3 };
        public static readonly int[] TallIconsIds =
        {
            BeautyBlueTallIconId,
            BeautyWhiteTallIconId,
            BeastTallIconId,
            PrinceTallIconId
        };

        public const string AnimIconsHolder = "anim_icons_holder_0";
        public const string StaticIconsHolder = "icons_holder";
        public const int DefaultFreeSpinsCount = 10;
        public const int FreeSpinsPaytableId = 29;
        /// <summary>
        /// Idle tall-icon animations sit under the sticky, substitute and flying icon layers (draw order 2).
        /// </summary>
        public const int ReelIconAnimationOrder = 1;
    }
}
