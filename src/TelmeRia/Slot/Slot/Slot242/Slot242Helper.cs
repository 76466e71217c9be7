/*
 * Extension helpers for slot 242. They pick random regular icon ids and list items, and they split
 * sticky icons into pig groups by drawable-index ranges taken from the respins config. They also
 * order icons by grid position and compute copper pig, red pig and super jackpot wins from a spin
 * response. The copper and red getters include their plus-spin variants, so GetPlusSpinPigIcons
 * returns a subset of their combined result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot242;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using Slots.Common.API.Model.Machine;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot242
{
    internal static class Slot242Helper
    {
        /// <summary>
        /// Positions in the response's count-features list: the copper pig count is read from entry
        /// 0 and the red pig count from entry 1.
        /// </summary>
        private const int CopperPigWinIndex = 0;
        private const int RedPigWinIndex = 1;

        public static int GetRandomIcon(this Slot242RegularConfig config)
        {
            return RandomUtils.Next(config.RegularIconsStartId, config.RegularIconsEndId);
        }

        public static int GetRandomItem(this IList<int> list)
        {
            // An empty list has no valid index, so the indexer throws for any value returned by
            // Next.
            return list[RandomUtils.Next(list.Count)];
        }

        /// <summary>
        /// Keeps the icons whose DrawableIndex lies in the config's range, in input order, and
        /// returns a new list, so callers can change it without touching the source.
        /// </summary>
        private static List<Slot242StickedIcon> GetIcons(List<Slot242StickedIcon> icons, Tuple<Range, string> pigConfig)
        {
            return icons.Where(x => pigConfig.Item1.Contains(x.Icon.DrawableIndex)).ToList();
        }

        public static List<Slot242StickedIcon> GetBankPigIcons(this Slot242RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, config.BankPigIcons);
        }

        public static List<Slot242StickedIcon> GetCopperPigIcons(this Slot242RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            // Regular copper icons come first and copper plus-spin icons follow; an icon whose
            // index falls in both ranges appears twice.
            return GetIcons(icons, config.CopperPigIcons).Concat(config.GetCopperPigPlusSpinIcons(icons)).ToList();
        }

        public static List<Slot242StickedIcon> GetCopperPigPlusSpinIcons(this Slot242RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, config.CopperPlusSpinPigIcons);
        }

        public static List<Slot242StickedIcon> GetRedPigIcons(this Slot242RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, config.RedPigIcons).Concat(config.GetRedPigPlusSpinIcons(icons)).ToList();
        }

        public static List<Slot242StickedIcon> GetRedPigPlusSpinIcons(this Slot242RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, config.RedPigPlusSpinIcons);
        }

        public static List<Slot242StickedIcon> GetPlusSpinPigIcons(this Slot242RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            return config.GetCopperPigPlusSpinIcons(icons).Concat(config.GetRedPigPlusSpinIcons(icons)).ToList();
        }

        public static List<Slot242StickedIcon> SortByPosition(this List<Slot242StickedIcon> icons)
        {
            return icons.OrderBy(x => x.Icon.Line).ThenBy(x => x.Icon.Reel).ToList();
        }

        public static long GetCopperPigWin(this SpinResponse response, long bet)
        {
            // Feature count times bet, for example count 5 with bet 100 gives 500.
            return response.GetCountFeatures()[CopperPigWinIndex].count * bet;
        }

        public static long GetRedPigWin(this SpinResponse response, long bet)
        {
            return response.GetCountFeatures()[RedPigWinIndex].count * bet;
        }

        public static long GetSuperJackpotWin(this SpinResponse response, int jpId, long bet)
        {
            var progressiveState = response.GetProgressiveState(jpId);
            // Without the checkpoint on this jackpot's progressive state, the win is 0 rather than
            // just the pool.
            if (!progressiveState.TryGetCheckpoint("COLLECT_TOTAL_BET_MULTIPLIER_PRIZE", out var checkpoint)) return 0;
            // Multiplier times bet plus the coin pool, rounded: 2.5 × 40 + 13 = 113. Math.Round
            // rounds halves to even by default, so 112.5 would become 112.
            return (long)Math.Round(checkpoint.ValueAsDouble() * bet + progressiveState.coinsPrizePool);
        }
    }
}
