/*
 * Runs the wheel level of the bonus: an outer wheel whose sectors map to free-spin modes and an
 * inner wheel whose sectors map to free-spin counts, both sized from the config. Only prizes with
 * an id at or above the config's first wheel prize id are kept. Building the start message lists
 * the inner wheel's counts and also fills the index-to-count map that the spin later searches, so
 * that step must run before any response is converted. Each response yields one message with start
 * and stop animations for both wheels and win or dim states for three features. When the bonus is
 * finished, it also yields an End message and raises the free-spins event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame153;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Slot.SlotCommon.Slot231;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using Monosyne.Actions;
using Monosyne.Components;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using TelmeRia.Minigame.MiniGame196;
using TelmeRia.Slot.SlotCommon.Slot231;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
    public class MiniGame231Wheel : MiniGameBase<Slot231BonusResponse>, ISeparatedMiniGame231<Slot231BonusResponse>
    {
        private const int DefaultProgressValue = 0;

        /// <summary>
        /// Wheels[0] is the outer wheel and Wheels[1] the inner one, so the config needs at least
        /// two entries.
        /// </summary>
        private int OuterSectorsCount => _config.Wheels[0].SectorsCount;
        private int InnerSectorsCount => _config.Wheels[1].SectorsCount;

        private int FirstWheelPrizeId => _config.FirstWheelPrizeId;

        private readonly Slot231Config _config;
        private readonly WheelHelper<BonusLevelResponse> _wheelHelper;
        private readonly Dictionary<int, int> _outerIndexToFsMap;
        private readonly Dictionary<int, int> _innerIndexToCountMap;

        private List<Slot231WheelItem> _wheelPrizes;

        public MiniGame231Wheel(double bet, Slot231Config config, IMiniGame miniGameEngine, List<IMessageCore> restoreMessages,
            MinigameResourceManager resourceManager, IReadOnlyList<Slot231BonusPrizeMessage> prizes) 
            : base(bet, null, miniGameEngine, restoreMessages, resourceManager, null, null, null)
        {
            _config = config;
            _wheelHelper = new WheelHelper<BonusLevelResponse>();
            _wheelHelper.WheelStopped += (info, t) => { };
            _innerIndexToCountMap = new Dictionary<int, int>();

            // Maps outer sector index to free-spin mode id; each mode from 4 to 7 appears twice,
            // and the stop index uses the first key found for a mode.
            _outerIndexToFsMap = new Dictionary<int, int>
            {
                { 0, 4 },{ 1, 6 }, { 2, 7 }, { 3, 5 },
                { 4, 4 }, { 5, 6 }, { 6, 7 }, { 7, 5 }
            };

            _wheelPrizes = new List<Slot231WheelItem>(prizes.Where(x => x.id >= FirstWheelPrizeId).Select(x => x));
        }

        public event StartFreeSpins OnStartFreeSpins;
        public event StartNextRound OnStartNextRound;
        public override bool IsIdleAnimationSupported => false;

        private WheelInfo GetOuterWheelInfo()
        {
            return GetWheelInfo(0);
        }

        private WheelInfo GetInnerWheelInfo()
        {
            return GetWheelInfo(1);
        }

        private WheelInfo GetWheelInfo(int index)
        {
            var wheelConfig = _config.Wheels[index];

            return new WheelInfo
            {
                Index = index,
                StartDuration = wheelConfig.StartDuration,
                StopDuration = wheelConfig.StopDuration,
                RotationDuration = wheelConfig.RotationDuration,
                RotationFrequency = wheelConfig.RotationFrequency,
                SectorsCount = wheelConfig.SectorsCount,
                Properties = new Dictionary<string, object>(),
            };
        }

        private List<int> GetMultipliers(List<Slot231WheelItem> prizes)
        {
            // Distinct counts in ascending order; for example, counts 10, 5, 10, 20 give 5, 10,
            // 20.
            return prizes.Select(x => x.freeSpinsNumber).Distinct()
                .OrderBy(x => x)
                .ToList();
        }

        private List<int> AlignMultipliersCountToSectorsCount(List<int> multipliers)
        {
            if (multipliers.Count < InnerSectorsCount)
            {
                var additionalItemsCount = InnerSectorsCount - multipliers.Count;
                // Fills the gap by repeating a middle run: with 6 values and 8 sectors, 2 are
                // missing and start is (6 - 2) / 2 = 2, so the values at indexes 2 and 3 are
                // appended. With as many values as sectors or more, the list is returned
                // unchanged.
                var startForDuplicationItemIndex = (multipliers.Count - additionalItemsCount)/2;

                for (int i = 0; i < additionalItemsCount; i++)
                {
                    multipliers.Add(multipliers[startForDuplicationItemIndex + i]);
                }
            }        

            return multipliers;
        }

        public override void InitializeStartMessage(IRoundMessage initMessage, Slot231BonusResponse response)
        {
            var multipliers = AlignMultipliersCountToSectorsCount(GetMultipliers(_wheelPrizes));
            var indexes = new List<int>();
            var values = new List<int>();

            for (int i = 0; i < InnerSectorsCount; i++)
            {
                indexes.Add(i);
                values.Add(multipliers[i]);
                // Dictionary.Add throws on a repeated key, so this method can fill the map only
                // once per instance.
                _innerIndexToCountMap.Add(i, multipliers[i]);
            }

            initMessage.SetValue("WheelSectorsIndexes", indexes);
            initMessage.SetValue("WheelSectorsValues", values);
        }

        public override INextRoundMessage CreateRestoreMessages(Slot231BonusResponse restore)
        {
            var startMessage = new RoundMessage(MessageResult.Custom);
            InitializeStartMessage(startMessage, restore);

            // Round id 1 is the wheel level; restore rebuilds only the start message and adds no
            // restore messages.
            var startNextRoundMessage = new NextRoundMessage(1, startMessage)
            {
                Name = "Wheels"
            };

            return startNextRoundMessage;
        }

        public override IEnumerable<IMessageCore> ConvertResponseToMessage(Slot231BonusResponse response, int localSelection)
        {
            var roundMessage = new RoundMessage(MessageResult.Win);
            // Math.Round uses banker's rounding by default, so 2.5 gives 2 and 3.5 gives 4.
            var prizeId = (int)Math.Round(response.levelAmount);

            var outerWheelInfo = GetOuterWheelInfo();
            roundMessage.DynamicActions.Add("StartWheel", _wheelHelper.GetStartWheelAnimation(outerWheelInfo, response, MiniGameEngine));
            // The outer wheel stops on the prize's mode and the inner wheel on its free-spins
            // count.
            roundMessage.DynamicActions.Add("StopWheel", _wheelHelper.GetStopWheelAnimation(outerWheelInfo, GetFsCombinationSectorIndex(prizeId)));

            var innerWheelInfo = GetInnerWheelInfo();
            roundMessage.DynamicActions.Add("StartWheel1", _wheelHelper.GetStartWheelAnimation(innerWheelInfo, response, MiniGameEngine));
            roundMessage.DynamicActions.Add("StopWheel1", _wheelHelper.GetStopWheelAnimation(innerWheelInfo, GetFsCountSectorIndex(prizeId)));

            SetPrizesStates(roundMessage, prizeId);
            yield return roundMessage;

            if (response.GetBonusState() == BonusState.Finished)
            {
                var finishMessage = new RoundMessage(MessageResult.Win);
                // Built as Win and then switched to End, so End is the result the consumer sees.
                finishMessage.Result = MessageResult.End;
                yield return finishMessage;

                var prize = GetPrizeById(prizeId);

                // Progress is passed as 0, while picks passes the response's winningSet.
                OnStartFreeSpins?.Invoke(prize.freeSpinModeId, prize.freeSpinsNumber, DefaultProgressValue);
            }
        }

        private void SetPrizesStates(RoundMessage message, int prizeId)
        {
            var fsMode = GetPrizeById(prizeId).freeSpinModeId;
            // Each feature is "win" if the mode's entry in Slot231SharedConsts.FreeSpinsFreatures
            // contains it, otherwise "dim".
            message.SetValue("fs_multi", GetPrizeState(fsMode, FreeSpinsFeature.Multiplier));
            message.SetValue("fs_tall", GetPrizeState(fsMode, FreeSpinsFeature.WildReel));
            message.SetValue("fs_random", GetPrizeState(fsMode, FreeSpinsFeature.Wilds));
        }

        private string GetPrizeState(int fsMode, FreeSpinsFeature feature)
        {
            return Slot231SharedConsts.FreeSpinsFreatures[fsMode].Contains(feature) ? "win" : "dim";
        }

        private int GetFsCombinationSectorIndex(int prizeId)
        {
            var value = GetPrizeById(prizeId).freeSpinModeId;

            // For example, mode 6 is first found at key 1, so with eight outer sectors the stop
            // index is 8 - 1 = 7; key 0 gives the sector count itself.
            return OuterSectorsCount - GetDictionaryKeyByValue(_outerIndexToFsMap, value);
        }

        private int GetFsCountSectorIndex(int prizeId)
        {
            var value = GetPrizeById(prizeId).freeSpinsNumber;

            // Same scheme on the inner map: a count first found at key 2 with eight inner sectors
            // gives 6.
            return InnerSectorsCount - GetDictionaryKeyByValue(_innerIndexToCountMap, value);
        }

        private int GetDictionaryKeyByValue(Dictionary<int, int> dictionary, int value)
        {
            // First throws InvalidOperationException if no entry has the value; with several
            // matches it returns the first in enumeration order.
            return dictionary.Where(x => x.Value == value).Select(x => x.Key).First();
        }

        private Slot231WheelItem GetPrizeById(int id)
        {
            // Single throws unless exactly one kept wheel prize has this id, so a prize below
            // FirstWheelPrizeId is never found here.
            return _wheelPrizes.Single(x => x.id == id);
        }

        public void Initialize(Slot231BonusResponse response, GameComponent scene)
        {
            //nothing to initialize for this game;
        }
    }
}
