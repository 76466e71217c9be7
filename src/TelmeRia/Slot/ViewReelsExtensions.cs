/*
 * Helpers for a grid of icon ids stored as List<List<int>> and indexed as viewReels[reel][line],
 * with the outer list holding reels. They walk and search the grid, convert between (reel, line)
 * and a flat position in which reel varies fastest, build new grids and change icons in place.
 * Find, and through it ReplaceIcons, walk cells through For. The position helpers take the reel
 * count from viewReels.Count. Several helpers read only the first reel's length and use it for all
 * reels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using Slots.Common.Utils;

namespace TelmeRia.Slot
{
    public static class ViewReelsExtensions
    {
        /// <summary>
        /// Swaps the two index levels, so result[j][i] = reels[i][j]. Example: 2 lists of 3 become
        /// 3 lists of 2. The new list count comes from reels[0], so every inner list must be at
        /// least that long, and an empty outer list throws.
        /// </summary>
        public static List<List<int>> Transpose(this List<List<int>> reels)
        {
            var result = new List<List<int>>();
            for (int j = 0; j < reels[0].Count; j++)
            {
                result.Add(new List<int>());
                for (int i = 0; i < reels.Count; i++)
                {
                    result[j].Add(reels[i][j]);
                }
            }

            return result;
        }

        /// <summary>
        /// Visits every cell reel by reel, and line by line within each reel. It passes the grid
        /// along with the indexes so the action can read or overwrite the cell. Each inner count is
        /// read separately, so reels of different lengths are handled.
        /// </summary>
        public static void For(this List<List<int>> viewReels, Action<List<List<int>>, int, int> cellAction)
        {
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                for (var line = 0; line < viewReels[reel].Count; line++)
                {
                    cellAction(viewReels, reel, line);
                }
            }
        }

        public static void For(this List<List<int>> viewReels, Action<IconIndex> cellAction)
        {
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                for (var line = 0; line < viewReels[reel].Count; line++)
                {
                    cellAction(new IconIndex(reel, line, viewReels[reel][line], true));
                }
            }
        }

        /// <summary>
        /// Lazy: cellAction runs only as the sequence is enumerated, and runs again for every cell
        /// on each new enumeration.
        /// </summary>
        public static IEnumerable<TResult> Process<TResult>(this List<List<int>> viewReels, Func<IconIndex, TResult> cellAction)
        {
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                for (int line = 0; line < viewReels[reel].Count; line++)
                {
                    yield return cellAction(new IconIndex(reel, line, viewReels[reel][line], true));
                }
            }
        }

        /// <summary>
        /// Matches come back in For's order, reel first and then line.
        /// </summary>
        public static IList<IconIndex> Find(this List<List<int>> viewReels, IList<int> iconIds)
        {
            var result = new List<IconIndex>();
            viewReels.For((reels, reel, line) =>
            {
                int currentId = reels[reel][line];
                if (iconIds.Contains(currentId))
                {
                    result.Add(new IconIndex(reel, line, currentId, true));
                }
            });

            return result;
        }

        /// <summary>
        /// Uses viewReels.Count as the reel count, and fills DrawableIndex with the icon at the
        /// resolved cell.
        /// </summary>
        public static IconIndex GetIndex(this List<List<int>> viewReels, int position)
        {
            return viewReels.GetIndex(viewReels.Count, position);
        }

        /// <summary>
        /// Works like GetIndex, but DrawableIndex holds the replacement id instead of the grid's
        /// icon. The grid itself is left unchanged.
        /// </summary>
        public static IconIndex GetReplacedIconIndex(this List<List<int>> viewReels, int position, int replacementId)
        {
            var index = viewReels.GetIndex(viewReels.Count, position);
            index.DrawableIndex = replacementId;
            return index;
        }

        public static IconIndex GetIndex(this List<List<int>> viewReels, int reelCount, int position)
        {
            var index = GetIndex(position, reelCount, 0);
            index.DrawableIndex = viewReels[index.Reel][index.Line];
            return index;
        }

        public static IconIndex GetIndex(this int position, int reelCount, int iconId = 0)
        {
            var reel = position % reelCount;
            var line = position / reelCount;

            return new IconIndex(reel, line, iconId, true);
        }

        public static int GetIconPosition(this List<List<int>> viewReels, IconIndex iconIndex)
        {
            return iconIndex.Line * viewReels.Count + iconIndex.Reel;
        }

        public static int GetPosition(this List<List<int>> viewReels, int reel, int line)
        {
            return line * viewReels.Count + reel;
        }

        public static IList<IconIndex> Find(this List<List<int>> viewReels, params int[] iconIds)
        {
            return viewReels.Find((IList<int>) iconIds);
        }

        /// <summary>
        /// Assumes every reel is as long as the first, so 5 reels of 3 give 15.
        /// </summary>
        public static int IconsCount(this List<List<int>> viewReels)
        {
            return viewReels.Count <= 0 ? 0 : viewReels.Count * viewReels[0].Count;
        }

        /// <summary>
        /// Builds reelCount reels of lineCount cells, each filled with an icon drawn uniformly from
        /// icons using a fresh System.Random per call. An empty icons list throws on the first
        /// cell.
        /// </summary>
        public static List<List<int>> RandomizeAndWrapInViewReels(this IList<int> icons, int reelCount, int lineCount)
        {
            var rnd = new Random();
            var viewReels = new List<List<int>>(reelCount);
            for (var reel = 0; reel < reelCount; reel++)
            {
                var currentReel = new List<int>(lineCount);

                for (var line = 0; line < lineCount; line++)
                {
                    currentReel.Add(icons[rnd.Next(0, icons.Count)]);
                }

                viewReels.Add(currentReel);
            }

            return viewReels;
        }

        /// <summary>
        /// With a single candidate, every cell receives that icon.
        /// </summary>
        public static List<List<int>> CreateViewReels(this int icon, int reelCount, int lineCount)
        {
            return RandomizeAndWrapInViewReels(new[] { icon }, reelCount, lineCount);
        }

        public static bool ContainsIcon(this List<List<int>> viewReels, int iconId)
        {
            return viewReels.Any(reel => reel.Any(i => i == iconId));
        }

        /// <summary>
        /// An empty reel returns true, because TrueForAll on an empty list is true.
        /// </summary>
        public static bool IsReelFullOf(this List<List<int>> viewReels, int reelIndex, int iconId)
        {
            var reel = viewReels[reelIndex];
            return reel.TrueForAll(i => i == iconId);
        }

        /// <summary>
        /// The modifier changes the grid in place, and the same instance is returned so calls can
        /// be chained.
        /// </summary>
        public static List<List<int>> ApplyModifier(this List<List<int>> viewReels, IViewReelsModifier modifier)
        {
            modifier.Modify(viewReels);
            return viewReels;
        }

        /// <summary>
        /// Collects every matching cell first and only then overwrites them, so the writes don't
        /// run during the search.
        /// </summary>
        public static void ReplaceIcons(this List<List<int>> viewReels, int iconToReplace, int iconForWhichReplace)
        {
            viewReels
                .Find(iconToReplace)
                .ForEach(i => viewReels[i.Reel][i.Line] = iconForWhichReplace);
        }

        /// <summary>
        /// The outer key is the reel index, the inner key is the line index, and each value tells
        /// whether that cell's icon is in icons.
        /// </summary>
        public static Dictionary<int, Dictionary<int, bool>> GetIconsBooleanMask(this List<List<int>> viewReels,
            IList<int> icons)
        {
            var result = new Dictionary<int, Dictionary<int, bool>>();

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var currentReel = Enumerable.Range(0, viewReels[reel].Count)
                    .ToDictionary(key => key, j => icons.Contains(viewReels[reel][j]));

                result.Add(reel, currentReel);
            }

            return result;
        }

        /// <summary>
        /// Each reel is a separate list, so changing one reel leaves the others untouched.
        /// </summary>
        public static List<List<int>> Generate(int reelCount, int lineCount, int initialIconId = 0)
        {
            var result = new List<List<int>>(reelCount);

            for (var index = 0; index < reelCount; index++)
            {
                result.Add(Enumerable.Repeat(initialIconId, lineCount).ToList());
            }

            return result;
        }
    }
}
