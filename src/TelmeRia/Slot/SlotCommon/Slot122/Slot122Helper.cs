using System.Collections.Generic;
using System.Linq;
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
