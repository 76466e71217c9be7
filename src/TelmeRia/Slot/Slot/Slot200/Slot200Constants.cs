/*
 * Shared numeric ids for this slot: the bonus game id, reel engine indices in the multi-engine
 * list, icon ids for wilds, dice and monsters, and hot-spot positions. The engine switcher reads
 * RegularEngineIndex, LastRespinEngines, TallIconReelIndex and RespinsEngines to choose which
 * engines run and when the respin counter refreshes.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot200
{
    public static class Slot200Constants
    {
        public const int BonusGameId = 15;

        public const int RegularEngineIndex = 0;
        public const int AnimEngineIndex = 4;
        public const int LastRespinEngines = 3;

        public const int EmptyIconId = 20;
        public const int TallIconReelIndex = 2;

        public const int WildIconId = 2;
        public const int TallWildId = 12;
        public const int RollingWildIconId = 2;
        public const int StickWildIconId = 16;
        public const int TallWildHeight = 3;
        public const int TallWildWidth = 1;

        public const int DiceIconId = 13;

        // Monster ids
        public const int MonsterIconId1 = 3;
        public const int MonsterIconId2 = 4;
        public const int MonsterIconId3 = 5;

        // Hot Spots
        public const int HotSpotsLine = 1;
        public const int HotSpotsFirstReel = 1;
        public const int HotSpotsSecondReel = 3;
        public static readonly IList<int> JackpotProgressiveIds = new int[1];

        /// <summary>
        /// Indices of the respin engines; ChangeEngineState sets each of them to the opposite of
        /// engine RegularEngineIndex, so entry 3 here is also the engine watched through
        /// LastRespinEngines.
        /// </summary>
        public static int[] RespinsEngines = { 1, 2, 3 };
        public static readonly int[] AllMonsterIds = { MonsterIconId1, MonsterIconId2, MonsterIconId3 };
    }
}
