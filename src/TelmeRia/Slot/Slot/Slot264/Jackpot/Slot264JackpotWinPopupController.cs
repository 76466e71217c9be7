/*
 * Builds the action sequence that reveals jackpot wins after a spin. The footer first shows the
 * spin win without the jackpots. After a configured delay, each won jackpot gets a popup, followed
 * by a footer update that adds that jackpot's value. Won jackpots come from transfer features,
 * jackpot icons on the reels and progressive states that have checkpoints. Values come from the
 * start-game paytable scaled by the bet feature value and from progressive checkpoints. Ids and
 * values line up by position, because each jackpot id is used as an index into the values list.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Footer;
using Slots.Common.API.Model.Machine.Features;
using Monosyne.Actions;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot264.Jackpot
{
    public class Slot264JackpotWinPopupController : IJackpotWinPopupController
    {
        private readonly SlotStagePopupController _popupController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IJackpotIconsConfig _jackpotIconsConfig;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly ISlot262RespinsConfig _respinsConfig;
        public Slot264JackpotWinPopupController(SlotStagePopupController popupController,
            IStageHolder stageHolder,
            IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider,
            IStartGameResponseProvider startGameResponseProvider,
            ISpinStopFooter spinStopFooter,
            ISlot262RespinsConfig respinsConfig,
            IJackpotIconsConfig jackpotIconsConfig)
        {
            _popupController = popupController;
            _stageHolder = stageHolder;
            _responseProvider = responseProvider;
            _jackpotIconsConfig = jackpotIconsConfig;
            _betManagerProvider = betManagerProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _spinStopFooter = spinStopFooter;
            _respinsConfig = respinsConfig;
        }


        /// <summary>
        /// Traced footer steps: with WinAmount 1500 and jackpots worth 500 and 750, the footer
        /// shows 250, then 750 after the first popup, then 1500 after the second.
        /// </summary>
        public IList<AbstractIntervalAction> GetJackpotPopupSequence()
        {
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>()
            {
                new EmptyIntervalAction(0f)
            };
            var jackpotIds = GetJackpotIds();
            var jackpotValues = GetJackpotValues();
            var coinsWinValue = GetCoinsWinValue(jackpotIds, jackpotValues);
            // coinsWinValue is captured by the lambdas below, so every later footer action reads
            // and adds to the same running total rather than its own copy.
            actions.Add(new FuncIntervalAction(() => _spinStopFooter.SetWin(coinsWinValue, 0), true));

            actions.Add(new DelayAction(_respinsConfig.DelayBeforeWinUpdate));

            foreach (var jackpotId in jackpotIds)
            {
                var jackpotValue = jackpotValues[jackpotId];
                System.Action<Slot264JackpotWinPopup> initAction = p =>
                {
                    p.SetData(jackpotValue, jackpotId, 1);
                    p.Show();
                };
                // The popup call sits in a lambda, so it runs when the sequence reaches this
                // action; the cancellation token is the one the current stage had when the
                // sequence was built.
                actions.Add(new LazyTaskAction(
                    token => _popupController.ShowNewPopupV3Async(initAction, token), cancellationToken));

                actions.Add(new FuncIntervalAction(() =>
                {
                    // The compound assignment raises the shared running total by this jackpot's
                    // value and passes the new total to the footer.
                    _spinStopFooter.SetWin(coinsWinValue += jackpotValue, 0);
                }, true));
            }

            return actions;
        }
        private long GetCoinsWinValue(List<int> jackpotIds, List<long> jackpotValues)
        {
            var jackpotsSum = 0L;
            foreach (var id in jackpotIds)
            {
                jackpotsSum += jackpotValues[id];
            }

            return _responseProvider.Current.WinAmount - jackpotsSum;
        }
        /// <summary>
        /// Icon-based ids are converted to jackpot indexes and sorted before progressive ids are
        /// appended, so progressive ids come last, unsorted and not converted. Repeated ids are
        /// kept, so two identical jackpot icons give two popups.
        /// </summary>
        private List<int> GetJackpotIds()
        {
            var jackpotsIconIds = new List<int>();
            AddTransferMessageJackpots(ref jackpotsIconIds);
            AddGameFieldJackpots(ref jackpotsIconIds);
            var jackpotIds = GetConvertedAndOrderedJackpotIds(jackpotsIconIds);
            AddProgressiveStatesJackpots(ref jackpotIds);
            return jackpotIds;
        }
        private void AddTransferMessageJackpots(ref List<int> jackpotIconIds)
        {
            // Only combined icon ids listed as jackpot icons are kept, and a single feature can
            // add several.
            var transferFeatures = _responseProvider.Current.GetFeatureValues<TransferDynamicIcon>("TRANSFER_DYNAMIC_ICON");
            
            foreach (var feature in transferFeatures)
            {
                foreach (var iconId in feature.CombinedIconsIds)
                {
                    if (_jackpotIconsConfig.IconJackpotIds.Contains(iconId))
                    {
                        jackpotIconIds.Add(iconId);
                    }
                }
            }
        }
        private void AddGameFieldJackpots(ref List<int> jackpotIconIds)
        {
            // Each reel icon found for the jackpot icon ids adds its DrawableIndex.
            var reelsJackpotIcons = _responseProvider.Current.FindIcons(_jackpotIconsConfig.IconJackpotIds).ToList().Select(i => i.DrawableIndex);
            jackpotIconIds.AddRange(reelsJackpotIcons);
        }
        private void AddProgressiveStatesJackpots(ref List<int> jackpotIconIds)
        {
            var progressiveStates = _responseProvider.Current?.ProgressiveStates;
            if (progressiveStates == null)
            {
                return;
            }
            // When no state has checkpoints nothing is added; otherwise each state with
            // checkpoints adds its own id.
            if (progressiveStates.TrueForAll(i => i.checkpoints == null))
            {
                return;
            }

            foreach (var jackpot in progressiveStates)
            {
                if (jackpot.checkpoints == null)
                {
                    continue;
                }

                jackpotIconIds.Add(jackpot.id);
            }
        }
        private List<int> GetConvertedAndOrderedJackpotIds(List<int> jackpotIconIds)
        {
            var jackpotGameIds = new List<int>();
            foreach (var iconId in jackpotIconIds)
            {
                // The icon's position in IconJackpotIds becomes the jackpot index, so the third
                // listed icon maps to 2; IndexOf gives -1 for an id that is not listed.
                jackpotGameIds.Add(_jackpotIconsConfig.IconJackpotIds.IndexOf(iconId));
            }
            return jackpotGameIds.OrderBy(i => i).ToList();
        }
        private List<long> GetJackpotValues()
        {
            var jackpotValues = new List<long>();
            SetIconJackpotValues(ref jackpotValues);
            SetProgressiveJackpotValues(ref jackpotValues);
            return jackpotValues;
        }
        /// <summary>
        /// Adds one value per configured jackpot icon that has a paytable entry, in config order:
        /// the first prize times the bet feature value, so prize 50 with feature value 20 gives
        /// 1000. An icon with no entry adds nothing, which shifts the later values down one index.
        /// </summary>
        private void SetIconJackpotValues(ref List<long> jackpotValues)
        {
            foreach (var id in _jackpotIconsConfig.IconJackpotIds)
            {
                if (_startGameResponseProvider.Response.Paytable.TryGetValue(id, out var tableItem))
                    jackpotValues.Add(tableItem.Prizes.First() * _betManagerProvider.BetManager.FeatureValue);
            }
        }
        private void SetProgressiveJackpotValues(ref List<long> jackpotValues)
        {
            var progressiveStates = _responseProvider.Current?.ProgressiveStates;
            if (progressiveStates == null)
            {
                return;
            }
            if (progressiveStates.TrueForAll(i => i.checkpoints == null))
            {
                return;
            }

            // The zeros reserve one slot per progressive jackpot after the icon values, so
            // progressive state ids can index this list; an id at or beyond its count throws.
            foreach (var id in _jackpotIconsConfig.ProgressiveJackpotIds)
            {
                jackpotValues.Add(0);
            }

            foreach (var jackpot in progressiveStates)
            {
                if (jackpot.checkpoints == null)
                {
                    continue;
                }

                double prizePool = 0;
                double multiplier = 1;
                // The last checkpoint of each known type wins, and other win types are ignored;
                // without any match the multiplier stays 1 and the pool 0.
                for (int i = 0; i < jackpot.checkpoints.Count; i++)
                {
                    switch (jackpot.checkpoints[i].winType)
                    {
                        case "COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT":
                            multiplier = jackpot.checkpoints[i].ValueAsDouble();
                            break;
                        case "COLLECT_COINS_PRIZE_POOL_TO_CALCULATE_SPIN_RESULT":
                            prizePool = jackpot.coinsPrizePool;
                            break;
                    }
                }
                // With total bet 100, multiplier 5 and prize pool 250, the value is 100 * 5 + 250
                // = 750.
                var value = (long)System.Math.Round(_responseProvider.Current.GetTotalBet() * multiplier + prizePool);
                jackpotValues[jackpot.id] = value;
            }
        }
    }
}
