using System.Collections.Generic;
using System.Linq;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.SlotCommon.Slot122
{
    /// <summary>
    /// Slot122's expanding wild rules, as its stop action, stop component and icon corrector read them: a reel holds
    /// the feature when it shows one of the grid's wilds (the corrector's ContainsFeature); the wild expands over the
    /// whole reel ("wild_4x1", direction -1) when it fills every row, else from the top down ("top_to_bot", 0) when
    /// it holds the top row and from the bottom up ("bot_to_top", 1) otherwise, the keys of
    /// Slot122ReferenceFeatureActivator's animations.
    /// </summary>
    internal static class Slot122Helper
    {
        private const int FullWildDirection = -1;
        private const int TopToBottomDirection = 0;
        private const int BottomToTopDirection = 1;

        /// <summary>
        /// This build's values (no file gives them): the regular grid's plain icons, the ones past its scatter 1,
        /// wild 2 and tall icons 3 and 4 up to the colossal grid's scatter 13, which the icon corrector puts in
        /// place of a tall icon cut by a wild reel.
        /// </summary>
        public static readonly int[] RegularSlotIcons = { 5, 6, 7, 8, 9, 10, 11, 12 };

        /// <summary>
        /// This build's values (no file gives them): each grid's collected progress icons, in the order of the cash
        /// multipliers 1, 2, 5 and 10 (and of the flights they send), and the icons they leave once collected, one
        /// after the other at the start of the cash icons 30-59 of its module.
        /// </summary>
        public static readonly List<int> LeftSlotProgressiveIcons = new List<int> { 30, 31, 32, 33 };
        public static readonly List<int> LeftSlotProgressiveEmptyIcons = new List<int> { 34, 35, 36, 37 };
        public static readonly List<int> RightSlotProgressiveIcons = new List<int> { 38, 39, 40, 41 };
        public static readonly List<int> RightSlotProgressiveEmptyIcons = new List<int> { 42, 43, 44, 45 };

        /// <summary>
        /// This build's values (no file gives them): the flying bat keeps its size, as both grids' cells are one
        /// size (the view's 9 rows hold the colossal grid's 9 and the regular grid's 4).
        /// </summary>
        public static readonly Vector2D StartBatScale = Vector2D.One;
        public static readonly Vector2D EndBatScale = Vector2D.One;

        public static bool CheckFeature(List<List<int>> viewReels, List<IconDescr> wildIcons)
        {
            return viewReels.Any(reel => CheckFeatureForReel(reel, wildIcons));
        }

        public static bool CheckFeatureForReel(List<int> reel, List<IconDescr> wildIcons)
        {
            return reel.Exists(icon => wildIcons.Any(wild => wild.IconIndex == icon));
        }

        public static int GetAnimationDirection(List<int> reel, int iconId)
        {
            if (reel.All(icon => icon == iconId))
            {
                return FullWildDirection;
            }

            return reel[0] == iconId ? TopToBottomDirection : BottomToTopDirection;
        }
    }
}
