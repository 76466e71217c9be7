/*
 * Holds this slot's shared constants: engine index, grid size, progressive ids, icon ids and
 * animation names. It also provides the check for whether a spin response carries the jackpot
 * prize checkpoint.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using ReelsEngine;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot147
{
    internal static class Slot147Helper
    {
        public const int RegularEngineIndex = 0;
        public const int LineCount = 3;
        public const int ReelCount = 5;

        public const int JackpotProgressiveId = 4;

        public static readonly IList<int> JackpotProgressiveIds = new int[] { 0, 1, 2, 3 };

        public const int BonusIconId = 0;
        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int WildX2IconId = 16;
        public const int WildX3IconId = 17;
        public const int WildX1IconId = 21;
        public const int ScatterWildRetriggerIconId = 23;
        public const int ScatterWildIconId = 19;
        public const int ExpandedWildIconId = 22;
        public const int ExpandedWildReelIndex = 2;
        public const int JackpotIconId1 = 13;
        public const int JackpotIconId2 = 14;
        public const int JackpotIconId3 = 15;
        public const int MysterySymbolFakeIconId = 38;
        public const int MysterySymbolStartIconId = 28;
        public const int MysterySymbolEndIconId = 37;
        public const int MysterySymbolReplaceStartIconId = 3;

        public const string ScatterWildAnimName = "scatter_wild";
        public const string ScatterWildRepeatedAnimName = "scatter_wild_repeated";

        public const string JackpotWinAnimName = "anim_jackpot_win";

        public static ProgressiveCheckpoint GetJackpotCheckpoint(SpinResponse current)
        {
            // SingleOrDefault throws if more than one progressive state has id 4, or if more than
            // one checkpoint has that win type. A null ProgressiveStates or checkpoints list gives
            // null instead.
            var progState = current.ProgressiveStates?.SingleOrDefault(x => x.id == JackpotProgressiveId);
            var checkpoints = progState?.checkpoints;
            return checkpoints?.SingleOrDefault(x => x.winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE");
        }

        /// <summary>
        /// A response counts as a jackpot when progressive 4 has a checkpoint with that win type.
        /// </summary>
        public static bool IsJackpotReceived(SpinResponse current)
        {
            return GetJackpotCheckpoint(current) != null;
        }
    }
}
