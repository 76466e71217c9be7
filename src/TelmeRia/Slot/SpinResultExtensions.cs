/*
 * Finds icons on a spin result's visible grid and converts spin results for the rest of the game.
 * Here viewReels is indexed as viewReels[line][reel], so the outer list holds lines and each inner
 * list holds one entry per reel. Restored icons arrive as flat indexes, which are split into reel
 * and line using the reel count.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Monosyne;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot
{
    public static class SpinResultExtensions
    {
        /// <summary>
        /// Prefers the wrapper's own SpinResult and falls back to the game response's last spin
        /// result when it is null.
        /// </summary>
        public static SpinResult GetSpinResult(this ResponseWrapper wrapper)
        {
            return wrapper.SpinResult ?? wrapper.GameResponse.lastSpinResult;
        }

        /// <summary>
        /// Walks the grid reel by reel, and within each reel line by line, so matches come out
        /// ordered by reel and then by line. reels[0].Count serves as the reel count, so an empty
        /// viewReels throws.
        /// </summary>
        public static List<IconIndex> FindIcons(this SpinResult spinResult, System.Func<int, bool> predicate)
        {
            var result = new List<IconIndex>();

            var reels = spinResult.viewReels;
            for (int reel = 0; reel < reels[0].Count; reel++)
            {
                for (var line = 0; line < reels.Count; line++)
                {
                    var currentId = reels[line][reel];
                    if (predicate(currentId))
                    {
                        result.Add(new IconIndex(reel, line, currentId, true));
                    }
                }
            }

            return result;
        }

        public static List<IconIndex> FindIcons(this SpinResult spinResult, IList<int> icons)
        {
            return spinResult.FindIcons(icons.Contains);
        }

        public static List<IconIndex> FindIcons(this SpinResult spinResult, int icon)
        {
            return spinResult.FindIcons(x => x == icon);
        }

        public static List<IconIndex> FindRestoredIcons(this SpinResult spinResult, List<int> icons)
        {
            return spinResult.FindRestoredIcons(icons.Contains);
        }

        public static List<IconIndex> FindRestoredIcons(this SpinResult spinResult,
            System.Func<int, bool> predicate = null)
        {
            var result = new List<IconIndex>();

            var reelCount = spinResult.viewReels[0].Count;
            var restoredIconsIndexes = spinResult.restoredIconsIndexes;

            for (var i = 0; restoredIconsIndexes != null && i < restoredIconsIndexes.Count; i++)
            {
                var reel = restoredIconsIndexes[i] % reelCount;
                var line = restoredIconsIndexes[i] / reelCount;

                var currentId = spinResult.viewReels[line][reel];
                if (predicate == null || predicate(currentId))
                {
                    result.Add(new IconIndex(reel, line, currentId, true));
                }
            }

            return result;
        }

        /// <summary>
        /// Delegates the conversion to SpinResponseProvider.
        /// </summary>
        public static TelmeRia.Core.ReelNetAPI.SpinResponse ToSpinResponse(this SpinResult spinResult)
        {
            return SpinResponseProvider.ToInternalSpinResponse(spinResult);
        }
    }
}
