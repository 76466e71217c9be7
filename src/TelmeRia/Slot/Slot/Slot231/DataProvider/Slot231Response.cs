/*
 * Holds one Slot231 spin result as getter-only properties: the view reel grid, random-wild cell
 * pointers, wild reel indexes, multiplier, free spins mode, respins count, average bet and
 * progressive state. The constructor stores each argument as given. The Is* flags are recomputed
 * on every read, so IsFeatureTriggered is true as soon as any wild pointer, any wild reel index or
 * a positive multiplier is present.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot231.DataProvider
{
    public class Slot231Response
    {
        public ProgressiveState Progressive { get; }
        public List<List<int>> ViewReels { get; }
        public IReadOnlyList<ViewReelIndex> RandomWildViewReelPointers { get; }
        /// <summary>
        /// Any() throws on a null sequence, so both collections must be non-null (empty when there
        /// is no feature).
        /// </summary>
        public bool IsRandomWilds => RandomWildViewReelPointers.Any();
        public IReadOnlyList<int> RandomWildReelIndexes { get; }
        public bool IsRandomWildReels => RandomWildReelIndexes.Any();
        public int Multiplier { get; }
        /// <summary>
        /// A multiplier of zero or less means no multiplier feature, so 0 is the neutral value.
        /// </summary>
        public bool IsMultiplier => Multiplier > 0;
        /// <summary>
        /// If either wild flag or the multiplier flag is true, this is true; for example, a
        /// response with no wilds and Multiplier 5 reports a triggered feature.
        /// </summary>
        public bool IsFeatureTriggered => IsRandomWilds || IsRandomWildReels || IsMultiplier;
        public double AverageBet { get; }
        public int FreeSpinsMode { get; }
        public int RespinsCount { get; }

        public Slot231Response(List<List<int>> viewReels, double averageBet, IReadOnlyList<ViewReelIndex> randomWildViewReelPointers, IReadOnlyList<int> randomWildReelIndexes, int multiplier, int freeSpinsMode, ProgressiveState progressive, int respinsCount)
        {
            Progressive = progressive;
            RespinsCount = respinsCount;
            ViewReels = viewReels;
            AverageBet = averageBet;
            RandomWildViewReelPointers = randomWildViewReelPointers;
            RandomWildReelIndexes = randomWildReelIndexes;
            Multiplier = multiplier;
            FreeSpinsMode = freeSpinsMode;
        }
    }
}
