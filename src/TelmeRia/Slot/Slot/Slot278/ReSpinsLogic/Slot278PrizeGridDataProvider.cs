/*
 * Turns the current spin response into PrizeGridItemData entries for the respin prize grid. Each
 * entry has a flattened grid position, a jackpot index or -1, a currency value and a gold flag.
 * Values are a bet amount times a multiplier, and the bet is chosen by GetTotalBetValue from the
 * respin mode and the progress state. Two pieces of state must be stored before they are read.
 * StoreJackpotIcons fills the jackpot map that GetRespinIconsForReel checks. StoreRespinIcons sets
 * the list that GetRespinIcons walks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic
{
    /// <summary>
    /// One prize cell on the respin grid; Jackpot is -1 when the cell holds no jackpot, and Gold
    /// stays false unless CreatePrize sets it.
    /// </summary>
    public class PrizeGridItemData
    {
        public int Position { get; set; }
        public long Value { get; set; }
        public int Jackpot { get; set; }
        public bool Gold { get; set; }
    }

    public class Slot278PrizeGridDataProvider
    {
        private readonly IStartGameResponseProvider _startResponse;
        private readonly IResponseProvider<SpinResponse> _spinResponse;
        /// <summary>
        /// Maps an icon id to its jackpot index, taken from the respin config when the provider is
        /// built.
        /// </summary>
        private readonly IDictionary<int, int> _jackpotIcons;
        private readonly GameFeatureManager _betManager;
        private readonly ISlot278Config _config;

        /// <summary>
        /// Maps a respin-grid position to a jackpot index; only StoreJackpotIcons changes it, and
        /// CreateJackpotPrize reads it.
        /// </summary>
        private readonly IDictionary<int, int> _storedJackpotIcons = new Dictionary<int, int>();
        /// <summary>
        /// Holds the caller's list itself, not a copy, so later changes the caller makes to that
        /// list show up in GetRespinIcons.
        /// </summary>
        private IList<IconIndex> _storedRespinIcons = new List<IconIndex>();

        private const int SuperReSpinModeId = 1;

        public Slot278PrizeGridDataProvider(
            IStartGameResponseProvider startResponse, 
            IResponseProvider<SpinResponse> spinResponse, 
            GameFeatureManager betManager, 
            ISlot278Config config)
        {
            _startResponse = startResponse;
            _spinResponse = spinResponse;
            _betManager = betManager;
            _config = config;
            _jackpotIcons = _config.RespinConfig.JackpotIcon;
        }

        /// <summary>
        /// Picks the bet that multipliers apply to. A spin counts as a super respin when its mode
        /// id is 1 or the global progress has reached its maximum. A super respin uses the spin's
        /// average bet, except when the feature is only now starting (previous ReSpinCount 0,
        /// current above 0) and the bet is not for the grid. In every other case the feature value
        /// from the bet manager is used. If there is no previous response, the feature does not
        /// count as started.
        /// </summary>
        private double GetTotalBetValue(bool isBetForGrid)
        {
            var isSuperRespin = _spinResponse.Current.ReSpinModeId == SuperReSpinModeId ||
                                _spinResponse.Current.GetProgressValue(_config.ProgressConfig.GlobalProgressId) ==
                                _config.ProgressConfig.ProgressMaxSize;
            var isReSpinFeatureStarted = _spinResponse.Current.ReSpinCount > 0 && _spinResponse.Previous?.ReSpinCount == 0;

            if (isSuperRespin && (isBetForGrid || !isReSpinFeatureStarted))
            {
                return _spinResponse.Current.GetAverageBet();
            }
            else
            {
                return _betManager.FeatureValue;
            }
        }


        public void StoreJackpotIcons(IList<PrizeGridItemData> icons)
        {
            // Clearing first lets each call replace the old set; two items with the same Position
            // make Dictionary.Add throw.
            _storedJackpotIcons.Clear();
            foreach (var prizeGridItemData in icons)
            {
                _storedJackpotIcons.Add(prizeGridItemData.Position, prizeGridItemData.Jackpot);
            }
        }

        public void StoreRespinIcons(IList<IconIndex> icons)
        {
            _storedRespinIcons = icons;
        }

        public IList<PrizeGridItemData> GetGridData()
        {
            // With no response provider, or no dynamic icons, this yields an empty grid instead of
            // failing.
            var dynamicIcons = _spinResponse?.Current.GetDynamicIcons() ?? new List<DynamicIcon>();
            // The bet is looked up again for each icon. For example, a bet of 2.5 and an icon
            // value of 4 give 10, and the long cast drops any fraction.
            return dynamicIcons.Select(x => new PrizeGridItemData
            {
                Position = _config.RespinConfig.RespinPositionMap[x.position],
                Value = (long)(GetTotalBetValue(true) * x.value),
                Jackpot = _jackpotIcons.ContainsKey(x.id) ? _jackpotIcons[x.id] : -1
            }).ToList();
        }

        public IList<PrizeGridItemData> GetUpdatedValues(bool useOffset = false)
        {
            var updatedScatterPrizes = new List<PrizeGridItemData>();

            var scatterIcons = _spinResponse.Current.FindIcons(_config.ScatterRespinIds)
                .Where(x => x.Reel >= _config.RespinConfig.ReelOffset).Where(IsPresentInScatterLine).ToList();

            foreach (var scatterIcon in scatterIcons)
            {
                var reel = scatterIcon.Reel - _config.RespinConfig.ReelOffset;
                var offset = scatterIcon.Line + _config.RespinConfig.ReelOffset - (useOffset ? reel : 0);
                var finalLine = useOffset ? offset : scatterIcon.Line;
                var prize = CreatePrize(scatterIcon.DrawableIndex, scatterIcon.DrawableIndex, reel, finalLine);
                updatedScatterPrizes.Add(prize);
            }

            return updatedScatterPrizes;
        }

        private bool IsPresentInScatterLine(IconIndex icon)
        {
            var position = icon.Line * _config.RegularSlotSize.Width + icon.Reel;
            return _spinResponse.Current.WinLines.FirstOrDefault(x => x.LineIndex == 0)?.IconsIndexes.Contains(position) ?? false;
        }

        private long GetIconValue(int id)
        {
            // Uses the bet with isBetForGrid false and the first prize of the icon's paytable
            // entry.
            return (long) (GetTotalBetValue(false) * _startResponse.Response.Paytable[id].Prizes.First());
        }

        private long GetGridValue(int position)
        {
            // Rebuilds the whole grid on every call and returns 0 when no cell matches the
            // position.
            return GetGridData().FirstOrDefault(x => x.Position == position)?.Value ?? 0;
        }

        public long GetRespinWinAmount()
        {
            return _spinResponse.Current.CollapsingWinAmount -
                   _spinResponse.Current.WinAmount;
        }

        public IList<PrizeGridItemData> GetRespinIcons()
        {
            // Each stored icon must have a dynamic icon at its regular-grid position, or First
            // throws.
            var dynamicIcons = _spinResponse.Current.GetDynamicIcons();

            var prizes = new List<PrizeGridItemData>();
            foreach (var icon in _storedRespinIcons)
            {
                var iconId = dynamicIcons.First(x => x.position == icon.Line * _config.RegularSlotSize.Width + icon.Reel).id;
                // The jackpot and value come from the drawable index, while the gold flag comes
                // from the dynamic icon's id.
                var prize = CreatePrize(icon.DrawableIndex, iconId,icon.Reel - _config.RespinConfig.ReelOffset, icon.Line);
                prizes.Add(prize);
            }
            return prizes;
        }

        /// <summary>
        /// The position is flattened with the respin grid width, which may differ from the regular
        /// width used elsewhere. When updated is true, the value comes from the paytable and the
        /// current bet. When it is false, the value is copied from the grid cell at that position.
        /// </summary>
        private PrizeGridItemData CreatePrize(int id, int visual, int reel, int line, bool updated = true)
        {
            var prize = new PrizeGridItemData();
            prize.Position = line * _config.ReSpinSlotSize.Width + reel;
            prize.Jackpot = _jackpotIcons.ContainsKey(id) ? _jackpotIcons[id] : -1;
            prize.Value = updated ? GetIconValue(id) : GetGridValue(prize.Position);
            prize.Gold = _config.RespinConfig.GoldenIconIds.Contains(visual);
            return prize;
        }

        private PrizeGridItemData CreateJackpotPrize(int position)
        {
            var prize = new PrizeGridItemData();
            prize.Position = position;
            // Gold is never set here, so jackpot prizes are never gold.
            prize.Jackpot = _storedJackpotIcons.ContainsKey(prize.Position) ? _storedJackpotIcons[prize.Position] : -1;
            prize.Value = GetGridValue(prize.Position);
            return prize;
        }

        /// <summary>
        /// The reel argument counts respin-engine reels, so ReelOffset is added to match the reel
        /// numbers in the response.
        /// </summary>
        public IList<PrizeGridItemData> GetRespinIconsForReel(int reel)
        {
            var respins = _spinResponse.Current.FindIcons(_config.RespinConfig.RespinIds)
                .Where(x => x.Reel == reel + _config.RespinConfig.ReelOffset).ToList();
            var prizes = new List<PrizeGridItemData>();
            foreach (var icon in respins)
            {
                var position = icon.Line * _config.ReSpinSlotSize.Width + (icon.Reel - _config.RespinConfig.ReelOffset);
                // Positions stored by StoreJackpotIcons become jackpot prizes; every other icon
                // keeps the value the grid already shows.
                var prize = _storedJackpotIcons.ContainsKey(position) ?
                    CreateJackpotPrize(position) :
                    CreatePrize(icon.DrawableIndex, icon.DrawableIndex, icon.Reel - _config.RespinConfig.ReelOffset, icon.Line, false);
                prizes.Add(prize);
            }
            return prizes;
        }
    }
}
