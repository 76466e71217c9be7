/*
 * Holds the fixed ids, counts and derived lists for this slot: grid size, special icon ids,
 * free-spin mode ids, minigame trigger icons and cheat icon ids. Several static lists are built
 * from other members. Static field initializers run in textual order, so a list derived from
 * another static list must stay below the list it reads.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot148
{
    public static class Slot148Constants
    {
        public const int Columns = 5;
        public const int Rows = 3;

        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int ReTriggerIconId = 35;
        /// <summary>
        /// Enumerable.Range(36, 5) yields 36, 37, 38, 39 and 40.
        /// </summary>
        public static readonly IList<int> RandomWildIconIds = Enumerable.Range(36, 5).ToArray();
        public const int StartLowIconId = 7;
        /// <summary>
        /// Union keeps the first occurrence of each value and drops duplicates, giving 36–40
        /// followed by 1 and 35. RandomWildIconIds is declared above this line, so it is already
        /// set when this runs.
        /// </summary>
        public static IList<int> UpperIcons = RandomWildIconIds.Union(new[] { ScatterIconId, ReTriggerIconId }).ToList();
        /// <summary>
        /// Range(14, 10) yields ids 14 through 23.
        /// </summary>
        public static readonly IList<int> IconsForRandomWildFeature = Enumerable.Range(14, 10).ToArray();
        /// <summary>
        /// Range(24, 4) yields ids 24 through 27.
        /// </summary>
        public static readonly IList<int> MultipliersWildIconIds = Enumerable.Range(24, 4).ToArray();
        public static readonly IList<int> ServerFakeIcons = new[] { 28, 29, 30 }.ConvertToArray();

        public const int LowIconsCount = 6;
        public const int SectorsCount = 10;

        /// <summary>
        /// The mode ids are const, so this list can appear before their declarations. It holds 0,
        /// 1, 2.
        /// </summary>
        public static readonly IList<int> FreeSpinsModes = new[] { RandomWildFreeSpins, StickyFreeSpins, MultiplierFreeSpins }.ConvertToArray();
        /// <summary>
        /// Gives "free_spins_bg_0", "free_spins_bg_1" and "free_spins_bg_2", in FreeSpinsModes
        /// order. This must stay below FreeSpinsModes.
        /// </summary>
        public static readonly string[] FreeSpinsSoundsIds = FreeSpinsModes.Select(index => $"free_spins_bg_{index}").ToArray();

        public const int RandomWildFreeSpins = 0;
        public const int StickyFreeSpins = 1;
        public const int MultiplierFreeSpins = 2;

        /// <summary>
        /// The cheat ids it lists are const, so declaring them further down is fine.
        /// </summary>
        public static readonly List<int> MiniGames = new List<int>
        {
            ScatterIconId,
            CheatBonusIconId,
            CheatRandomWildIconId,
            CheatStickyWildIconId,
            CheatMultiplierIconId
        };

        public const int CheatBonusIconId = 31;
        public const int CheatRandomWildIconId = 32;
        public const int CheatStickyWildIconId = 33;
        public const int CheatMultiplierIconId = 34;

        public const int WildStuckIconId = 41;

        public const string TransitionAnimation = "transition";
    }
}
