/*
 * Filters, orders and values Slot287 sticky icons and spin responses. Icon lists are narrowed by
 * testing each icon's DrawableIndex against a range from the respin config, and the grouped
 * getters join these filtered lists. The win getters read count features or a progressive
 * checkpoint from a SpinResponse and scale them by the bet. A separate GetIcons overload scans the
 * view reels with a caller-given predicate.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot287
{
    internal class Slot287IconsDataProvider
    {
        private const int GreenWinIndex = 0;
        private const int BlackWinIndex = 1;

        private readonly Slot287RespinsConfig _config;

        public Slot287IconsDataProvider(Slot287RespinsConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// Keeps the input order and returns an empty list when no icon falls in the range.
        /// </summary>
        private List<Slot242StickedIcon> GetIcons(List<Slot242StickedIcon> icons,
            Tuple<Range, string> pigConfig)
        {
            return icons.Where(x => pigConfig.Item1.Contains(x.Icon.DrawableIndex)).ToList();
        }

        public List<Slot242StickedIcon> GetBankIcons(List<Slot242StickedIcon> icons)
        {
            // An icon whose DrawableIndex lies in both ranges appears twice in the result.
            return GetIcons(icons, _config.AllEmeraldIcons).Concat(GetIcons(icons, _config.AllGiantEmeraldIcons)).ToList();
        }

        public List<Slot242StickedIcon> GetGreenIcons(List<Slot242StickedIcon> icons)
        {
            // Pot icons come first, then green plus-spin icons; GetBlackIcons below uses the same
            // order.
            return GetIcons(icons, _config.GreenPotIcons).Concat(GetGreenPlusSpinIcons(icons)).ToList();
        }

        public List<Slot242StickedIcon> GetGreenPlusSpinIcons(List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, _config.GreenPlusIcons);
        }

        public List<Slot242StickedIcon> GetBlackIcons(List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, _config.BlackPotIcons).Concat(GetBlackPlusSpinIcons(icons)).ToList();
        }

        public List<Slot242StickedIcon> GetBlackPlusSpinIcons(List<Slot242StickedIcon> icons)
        {
            return GetIcons(icons, _config.BlackPlusIcons);
        }

        public List<Slot242StickedIcon> GetPlusSpinIcons(List<Slot242StickedIcon> icons)
        {
            return GetGreenPlusSpinIcons(icons).Concat(GetBlackPlusSpinIcons(icons)).ToList();
        }

        public List<Slot242StickedIcon> SortByPosition(List<Slot242StickedIcon> icons)
        {
            return icons.OrderBy(x => x.Icon.Line).ThenBy(x => x.Icon.Reel).ToList();
        }

        public double GetCopperPigWin(SpinResponse response, double bet)
        {
            // Unrounded product of feature 0's count and the bet, e.g. count 2.5 and bet 4 give
            // 10.0.
            return response.GetCountFeatures()[GreenWinIndex].count * bet;
        }

        public long GetRedPigWin(SpinResponse response, double bet)
        {
            // Floored, so a count of 2.5 with a bet of 3 gives 7.5 and returns 7.
            return (long)Math.Floor(response.GetCountFeatures()[BlackWinIndex].count * bet);
        }

        public long GetSuperJackpotWin(SpinResponse response, int jackpotId,double bet)
        {
            var state = response.GetProgressiveState(jackpotId);

            // Without this checkpoint the win is 0 and the coins prize pool is not added either.
            if (!state.TryGetCheckpoint("COLLECT_JACKPOT_PRIZE_TO_WIN_AMOUNT", out var checkpoint))
            {
                return 0;
            }

            // Checkpoint value scaled by the bet plus the pool, then floored: value 2, bet 10 and
            // pool 5.5 give 25.
            return (long) Math.Floor(checkpoint.ValueAsDouble() * bet + state.coinsPrizePool);
        }

        public IList<IconIndex> GetIcons(SpinResponse spinResponse, Func<int, bool> comparer)
        {
            var icons = new List<IconIndex>();

            var viewReels = spinResponse.ViewReels;
            // Walks reels on the outside and rows on the inside, so results come in reel-major
            // order, unlike SortByPosition.
            for (var r = 0; r < viewReels.Count; r++)
            {
                for (var l = 0; l < viewReels[r].Count; l++)
                {
                    var iconId = viewReels[r][l];
                    if (comparer.Invoke(iconId))
                    {
                        icons.Add(new IconIndex(r, l, iconId, true));
                    }
                }
            }

            return icons;
        }
    }
}
