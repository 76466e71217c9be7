using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot159;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot167
{
    internal static class Slot167Helper
    {
        /// <summary>
        /// Rewrites the reels in place. Ids without a substitution entry are left as they are, so
        /// 14 becomes 31 while 2 stays 2.
        /// </summary>
        public static void SubstituteIcons(List<List<int>> viewReels)
        {
            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                for (var icon = 0; icon < viewReels[reel].Count; icon++)
                {
                    var id = viewReels[reel][icon];

                    if (Slot167Constants.ScatterSubstitutionIcons.TryGetValue(id, out var featuredId))
                    {
                        viewReels[reel][icon] = featuredId;
                    }
                }
            }
        }

        public static bool IsJackpotActivated(SpinResponse response)
        {
            // True when any progressive state passes the shared check; an empty list gives false.
            return response.ProgressiveStates.Any(Slot159Helper.IsJackpotActivated);
        }

        /// <summary>
        /// Expects viewReels to have at least ReelCount reels of LineCount icons each, and engines
        /// to reach index 20.
        /// </summary>
        public static int[] GetScatterSortedEngineIndexes(List<List<int>> viewReels, ReelEngine[] engines)
        {
            var activeScatterEnginesIndices = new List<Tuple<int, int>>();
            for (var lineIndex = 0; lineIndex < Slot167Constants.LineCount; lineIndex++)
            {
                for (var reelIndex = 0; reelIndex < Slot167Constants.ReelCount; reelIndex++)
                {
                    var iconId = viewReels[reelIndex][lineIndex];
                    var engineDefIndex = lineIndex * Slot167Constants.ReelCount + reelIndex + Slot167Constants.ScatterEngineStartIndex;
                    // Any id of 30 or more counts, which covers both the featured ids (30 to 39)
                    // and the landing ids (40 to 49). The cell's engine must also be active.
                    if (iconId >= Slot167Constants.ScatterIconSubstitutionStartIndex && engines[engineDefIndex].Active)
                    {
                        activeScatterEnginesIndices.Add(Tuple.Create(engineDefIndex, iconId));
                    }
                }
            }
            // OrderBy is stable, so engines with the same icon id keep their line-then-reel order.
            return activeScatterEnginesIndices
                .OrderBy(kvp => kvp.Item2).Select(kvp => kvp.Item1)
                .ToArray();
        }
        
        public static int GetIconIdFromSubViewReels(List<List<int>> singleEngineViewReels)
        {
            // A single-engine view holds one reel of one line, so its only icon sits at [0][0].
            return singleEngineViewReels[0][0];
        }

        public static bool IsScatterWinLineContains(SpinResponse response, int iconIndex)
        {
            return response.WinLines.Any(i => i.LineIndex == 0 && i.IconsIndexes.Contains(iconIndex));
        }

        public static int[] GetActiveEngineIndexes(SpinResponse response)
        {
            var scatterWinLine = response.WinLines.FirstOrDefault(i => i.LineIndex == 0);
            if (scatterWinLine == null)
            {
                // With no scatter line the result is the array {0}, which holds only the regular
                // engine index.
                return new int[1];
            }
            // Icon indexes shift by one to become engine indexes, so icon index 7 maps to engine
            // 8.
            return scatterWinLine.IconsIndexes.Select(i => i + 1).ToArray();
        }

        public static SpinResponse Clone(this SpinResponse source)
        {
            // Lists passed through CopyOrNull become new lists holding the same elements. Other
            // members, such as StickyIndexes and PreviousCollapsedIcons, are assigned as they are.
            // ProgressiveStates and FreeSpins must be non-null, because they are read without a
            // null check.
            return new SpinResponse
            {
                ViewReels = CopyOrNull(source.ViewReels),
                WinLines = CopyOrNull(source.WinLines),
                CurrentFreeSpins = source.CurrentFreeSpins,
                TotalFreeSpins = source.TotalFreeSpins,
                IsBonus = source.IsBonus,
                BonusNumber = source.BonusNumber,
                IsScatter = source.IsScatter,
                ScatterType = source.ScatterType,
                Bet = source.Bet,
                LinesCount = source.LinesCount,
                WinAmount = source.WinAmount,
                LastBetValue = source.LastBetValue,
                CollapsingWinAmount = source.CollapsingWinAmount,
                FreeSpinsAmount = source.FreeSpinsAmount,
                freeSpinModeId = source.freeSpinModeId,
                miniGameId = source.miniGameId,
                ProgressiveStates = CopyOrNull(source.ProgressiveStates.Cast<ProgressiveState>().ToList()),
                PreviousCollapsedIcons = source.PreviousCollapsedIcons,
                WinType = source.WinType,
                SuperStacks = CopyOrNull(source.SuperStacks),
                ExperienceMultiplier = source.ExperienceMultiplier,
                IncreasingFreeSpinMultiplier = source.IncreasingFreeSpinMultiplier,
                WildPositions = CopyOrNull(source.WildPositions),
                FreeSpinsMinimalWin = source.FreeSpinsMinimalWin,
                IsCollapsing = source.IsCollapsing,
                FreeSpins = new FreeSpin { Count = source.FreeSpins.Count, IsBegin = source.FreeSpins.IsBegin },
                ReSpinCount = source.ReSpinCount,
                FreeSpinsMultiplier = source.FreeSpinsMultiplier,
                RandomEventMultiplier = source.RandomEventMultiplier,
                ProceedEvaluation = source.ProceedEvaluation,
                ActiveGameZones = CopyOrNull(source.ActiveGameZones),
                Features = CopyOrNull(source.Features),
                StickyIndexes = source.StickyIndexes,
                BrokenTilesPosition = CopyOrNull(source.BrokenTilesPosition),
                BonusRoom = source.BonusRoom,
                LevelUp = source.LevelUp,
                IsTutorialActive = source.IsTutorialActive,
            };
        }

        private static List<T> CopyOrNull<T>(IEnumerable<T> source)
        {
            return source == null ? null : new List<T>(source);
        }
    }
}
