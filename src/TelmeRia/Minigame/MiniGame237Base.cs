/*
 * Runs a pick-style bonus round in which each server response becomes a sequence of round messages
 * for the engine. The Converter delegate switches between the regular handler and the super-bonus
 * handler. The switch happens once 12 active keys are collected, and after one super pick the
 * handler returns to regular. Regular picks reveal jackpots or keys and raise jackpot counts. Once
 * BonusGameState reaches Finish, the jackpot whose count equals three is announced. A restore path
 * rebuilds selections, jackpot counts and super-bonus state from the saved response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame237;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Slot.Events;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// Subclasses supply the round config file name and the jackpot list whose counts this class
    /// raises.
    /// </summary>
    public abstract class MiniGame237Base : MiniGamePluginWithIdleTimer<MiniGame237BonusLevelResponse>
    {
        /// <summary>
        /// Regular pick items use indexes 0–15 and super-bonus items use 16–20, built from these
        /// two counts.
        /// </summary>
        private const int RegularBonusItemsCount = 16;
        private const int SuperBonusItemsCount = 5;
        private const int KeysCountToWin = 12;
        /// <summary>
        /// A jackpot wins when its Count equals this value exactly.
        /// </summary>
        private const int JackpotCountToWin = 3;
        /// <summary>
        /// A denomination of 1 selects the key counter tooltip, and any other denomination selects
        /// the character tooltip.
        /// </summary>
        private const int FirstDenominationId = 1;
        /// <summary>
        /// This is the interval given to the bubble hide timer, counted from the first inactive
        /// key.
        /// </summary>
        private const int BubbleHideTime = 5000;

        private const string JackpotsNames = "jackpotsNames";
        private const string JackpotsValues = "jackpotsValues";
        private const string KeyIndexesName = "keyIndexes";
        private const string KeyLeftName = "keyLeft";
        private const string KeyProgressName = "keyProgress";
        private const string JackpotName = "jackpotName";
        /// <summary>
        /// For example, jackpot name A with count 2 gives "progress_A_holder_2".
        /// </summary>
        private const string JackpotFlyTargetTemplate = "progress_{0}_holder_{1}";

        private double _averageBet;
        private int _keysCount;
        private bool _isBubbleShown;
        /// <summary>
        /// This holds the handler for the next response, either RegularBonus or SuperBonus, and it
        /// is reassigned as modes change.
        /// </summary>
        private Func<MiniGame237BonusLevelResponse, IEnumerable<IMessageCore>> Converter;
        private readonly List<int> _selectedItems = new List<int>();
        private readonly List<double> _jackpotsValues = new List<double>();
        private readonly List<MiniGame237BonusPrizeMessage> _bonusPrizeMessages = new List<MiniGame237BonusPrizeMessage>();
        private readonly IReadOnlyList<int> _regularBonusItems = Enumerable.Range(0, RegularBonusItemsCount).ToList();
        private readonly IReadOnlyList<int> _superBonusItems = Enumerable.Range(RegularBonusItemsCount, SuperBonusItemsCount).ToList();
        private readonly List<AbstractNode> _items = new List<AbstractNode>();
        private GameTimer _bubbleHideTimer;
        protected abstract string RoundConfigName { get; }
        protected abstract IReadOnlyList<MiniGame237Jackpot> JackpotPrizes { get; }

        protected override string GetConfigFileName() => RoundConfigName;

        /// <summary>
        /// This is true from the 12th key onward, and it turns false when a super item is picked
        /// because OnUserSelection resets _keysCount to 0.
        /// </summary>
        private bool IsSuperBonusActive => _keysCount >= KeysCountToWin;

        protected MiniGame237Base(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(startParams.SubGameId, gameService, startParams, RegularBonusItemsCount, game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // Only the regular items under "line0" are kept, so the super reveal can make them
            // touchable again.
            var rootNode = Scene.FindById<AbstractNode>("line0");
            
            for (var i = 0; i < RegularBonusItemsCount; i++)
            {
                _items.Add(rootNode.FindById<AbstractNode>($"item{i}"));
            }
            _bubbleHideTimer = new GameTimer(BubbleHideTime, SlotsGame.FramePulse);
            _bubbleHideTimer.Elapsed += OnBubbleHideTimer;
            // The timer is stopped right after creation so it first runs when a bubble is shown.
            _bubbleHideTimer.Stop();
        }

        public override void Stop()
        {
            base.Stop();
            // The null-conditional covers a Stop that comes before Initialize has created the
            // timer.
            _bubbleHideTimer?.Stop();
        }

        public override void Dispose()
        {
            _bubbleHideTimer?.Stop();
            base.Dispose();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, MiniGame237BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            _averageBet = bonusMessage.averageBet;
            _keysCount = bonusMessage.keysCount;
            _bonusPrizeMessages.AddRange(bonusMessage.bonusPrizeMessages);
            // Each jackpot value is prize × bet × multiplier. For example, prize 10 with
            // averageBet 0.5 and 20 lines gives a bet of 10, and with multiplier 2 that makes 200.
            _jackpotsValues.AddRange(bonusMessage.bonusGamePrizes.Select(x => x * GetBet() * bonusMessage.multiplayer));
            // A response that already holds 12 keys sends the first pick straight to the
            // super-bonus handler.
            if (IsSuperBonusActive)
            {
                Converter = SuperBonus;
            }
            else
            {
                Converter = RegularBonus;
            }
            // Picks is set high, so the end of the round here is driven by BonusGameState reaching
            // Finish.
            initMessage.Picks = 999;
            initMessage.SetValue(JackpotsNames, JackpotPrizes.Select(x => x.Name));
            initMessage.SetValue(JackpotsValues, _jackpotsValues.Select(x => x.ToCommaSeparatedString()));
            // With 5 keys this lists indexes 0–4 as filled.
            initMessage.SetValue(KeyIndexesName, Enumerable.Range(0, _keysCount));
            initMessage.SetValue(KeyLeftName, KeysCountToWin - _keysCount);
            initMessage.SetValue(KeyProgressName, _keysCount + "/" + KeysCountToWin);
            initMessage.SetValue("tooltipState", bonusMessage.denomination == FirstDenominationId ? "key_counter" : "character_show");
        }

        /// <summary>
        /// As an iterator, none of the state changes below run until the engine enumerates the
        /// result, and they run in yield order.
        /// </summary>
        private IEnumerable<IMessageCore> RegularBonus(MiniGame237BonusLevelResponse response)
        {
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);
            // The response's levelAmount is used as the prize id looked up in the start message's
            // prize list.
            var prize = GetPrize((int)response.levelAmount);
            yield return new RoundMessage(MessageResult.Win)
            {
                ["selectedIndex"] = response.userSelection,
                ["selectedState"] = GetPrizeState(prize, "win"),
            };
            // The jackpot check comes first, so a prize listed under a jackpot is never treated as
            // a key.
            if (TryGetJackpotPrize(prize, out var jackpotPrize))
            {
                jackpotPrize.Increase();
                yield return GetJackpotMessage(jackpotPrize, response.userSelection);
            }
            else if (prize.type == BonusPrizeType.SMALL_BUBBLE_KEY)
            {
                // Only the first inactive key shows the bubble, and this class never clears the
                // flag.
                if (!_isBubbleShown)
                {
                    _isBubbleShown = true;
                    _bubbleHideTimer.Start();
                    yield return new RoundMessage(MessageResult.WinNext)
                    {
                        Name = "ShowBubble"
                    };
                }
                yield return GetInactiveKeyMessage(response.userSelection);
            }
            else if (prize.type == BonusPrizeType.SMALL_BANANA_KEY)
            {
                // The count rises before the message, so keyIndex is the new slot, for example 0
                // for the first key.
                _keysCount++;
                yield return GetActiveKeyMessage(response.userSelection);
            }
            // This is checked after the key increment, so the 12th key switches the handler at
            // once and drops queued messages before ShowSuperBonus.
            if (IsSuperBonusActive)
            {
                Converter = SuperBonus;
                ClearMessagesQuery();
                yield return GetShowSuperBonusMessage();
            }
            
            // On finish the idle timer and queue are stopped, and the events are sent before the
            // final messages.
            if (BonusGameState == BonusState.Finish)
            {
                StopTimer();
                StopMessagesQueue(true);
                ClearMessagesQuery();
                EventAggregator.SendMessage(new SlotEvents.BonusEnded(response.totalWin));
                EventAggregator.SendMessage(new SlotEvents.BonusExtraWin(response.winType));
                yield return GetJackpotFinalAnimation(GetWinningJackpotName());
                yield return GetFinalMessage(response);
                var finishMessage = GetFinishMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
                // This runs only when the enumeration continues past the last yield.
                SendProgressiveCompletedEvent();
            }
        }

        /// <summary>
        /// The bubble is hidden by pushing a message to the engine directly, outside the
        /// response-driven sequence.
        /// </summary>
        private void OnBubbleHideTimer()
        {
            var message = new RoundMessage(MessageResult.WinNext)
            {
                Name = "HideBubble"
            };
            MiniGameEngine.ProceedMessage(message, true);
        }

        private IMessageCore GetJackpotMessage(MiniGame237Jackpot jackpotPrize, int selection)
        {
            return new RoundMessage(MessageResult.WinNext)
            {
                Name = "WinJackpot",
                ["selectedIndex"] = selection,
                [JackpotName] = jackpotPrize.Name,
                ["jackpotCount"] = jackpotPrize.Count,
                ["jackpotFlyTarget"] = string.Format(JackpotFlyTargetTemplate, jackpotPrize.Name, jackpotPrize.Count)
            };
        }

        private IMessageCore GetInactiveKeyMessage(int selection)
        {
            return new RoundMessage(MessageResult.WinNext)
            {
                Name = "WinInactiveKey",
                ["selectedIndex"] = selection
            };
        }

        private IMessageCore GetActiveKeyMessage(int selection)
        {
            return new RoundMessage(MessageResult.WinNext)
            {
                Name = "WinActiveKey",
                ["keyIndex"] = _keysCount - 1,
                [KeyLeftName] = KeysCountToWin - _keysCount,
                [KeyProgressName] = _keysCount + "/" + KeysCountToWin,
                ["selectedIndex"] = selection
            };
        }

        private IMessageCore GetShowSuperBonusMessage()
        {
            return new RoundMessage(MessageResult.WinNext)
            {
                Name = "ShowSuperBonus"
            };
        }

        private IMessageCore GetJackpotFinalAnimation(string jackpotName)
        {
            return new RoundMessage(MessageResult.WinNext)
            {
                Name = "WinJackpotFinalAnimation",
                [JackpotName] = jackpotName
            };
        }

        /// <summary>
        /// This handles the single super pick and reveals the values the other four super items
        /// would have given.
        /// </summary>
        private IEnumerable<IMessageCore> SuperBonus(MiniGame237BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.WinNext)
            {
                Name = "SuperBonusReveal"
            };
            message["selectedIndex"] = response.userSelection;
            // For example, picking 18 leaves 16, 17, 19 and 20 as the not-selected items.
            var indexes = _superBonusItems.Where(x => x != response.userSelection).ToList();
            message["notSelectedIndexes"] = indexes;
            // values is indexed from the first super item, so picking 18 removes values[2].
            var values = response.values.Where((v, i) => i != response.userSelection - RegularBonusItemsCount).ToList();
            message["notSelectedValues"] = values;
            message["multiplier"] = response.multiplayer;
            message[KeyIndexesName] = Enumerable.Range(0, KeysCountToWin);
            message[KeyLeftName] = KeysCountToWin;
            // This makes the regular items touchable again as part of the reveal.
            message.DynamicActions.Add("enableButtons", new FuncIntervalAction(() => { _items.ForEach(x => x.SetIsTouchable(true)); }, true));
            for (var i = 0; i < _jackpotsValues.Count; i++)
            {
                // The values are multiplied in place, so each later super bonus compounds on the
                // already multiplied amounts.
                _jackpotsValues[i] *= response.multiplayer;
            }
            message[JackpotsNames] = JackpotPrizes.Select(x => x.Name);
            message[JackpotsValues] = _jackpotsValues.Select(x => x.ToCommaSeparatedString());
            message[KeyProgressName] = _keysCount + "/" + KeysCountToWin;
            // The next response goes back to regular handling.
            Converter = RegularBonus;
            yield return message;
        }

        /// <summary>
        /// The local selection is ignored, and the active handler decides everything.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(MiniGame237BonusLevelResponse response, int localSelection) => Converter.Invoke(response);

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // In super mode only super items are forwarded, and keys reset to 0 before the base
            // class handles the pick. In regular mode, taps on super items are dropped.
            if (IsSuperBonusActive)
            {
                if (IsSuperBonusItem(e.Index))
                {
                    _keysCount = 0;
                    base.OnUserSelection(sender, e);
                }
            }
            else
            {
                if (!IsSuperBonusItem(e.Index))
                {
                    base.OnUserSelection(sender, e);
                }
            }
        }

        /// <summary>
        /// Any index outside 0–15, including a negative one, counts as a super item.
        /// </summary>
        private bool IsSuperBonusItem(int index) => !_regularBonusItems.Contains(index);

        private bool TryGetJackpotPrize(MiniGame237BonusPrizeMessage prize, out MiniGame237Jackpot jackpotPrize)
        {
            // The first jackpot whose PrizeIds contains the prize id is chosen.
            jackpotPrize = JackpotPrizes.FirstOrDefault(x => x.PrizeIds.Contains(prize.id));
            return jackpotPrize != null;
        }

        private MiniGame237BonusPrizeMessage GetPrize(int id)
        {
            try
            {
                return _bonusPrizeMessages.First(x => x.id == id);
            }
            catch (Exception)
            {
                // When First finds no match it throws InvalidOperationException, which is rethrown
                // here with the missing id.
                throw new ArgumentException("No such prize with id=" + id);
            }
        }

        /// <summary>
        /// For example, ("win", jackpot A) gives "win_A" and ("dim", bubble key) gives
        /// "dim_key_inactive". An unmatched prize keeps just "win_".
        /// </summary>
        private string GetPrizeState(MiniGame237BonusPrizeMessage prize, string state)
        {
            if (!string.IsNullOrEmpty(state))
            {
                state += "_";
            }
            if (TryGetJackpotPrize(prize, out var jackpotPrize))
            {
                return state + jackpotPrize.Name;
            }
            if (prize.type == BonusPrizeType.SMALL_BUBBLE_KEY)
            {
                return state + "key_inactive";
            }
            if (prize.type == BonusPrizeType.SMALL_BANANA_KEY)
            {
                return state + "key_active";
            }
            return state;
        }

        protected override INextRoundMessage CreateRestoreMessages(MiniGame237BonusLevelResponse bonusMessage)
        {
            var initMessage = new RoundMessage(MessageResult.None);
            InitializeStartMessage(initMessage, bonusMessage);
            var message = new RoundMessage(MessageResult.StartRestore);
            // Absent additional values become empty lists, so the restore still builds its
            // messages.
            var userChoices = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();
            var restoreIcons = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();
            var states = new List<string>();
            for (var i = 0; i < userChoices.Count; i++)
            {
                var index = userChoices[i];
                _selectedItems.Add(index);
                _notSelectedItems.Remove(index);
            }
            // Jackpot counts are rebuilt by replaying Increase for each restored icon.
            for (var i = 0; i < restoreIcons.Count; i++)
            {
                var prize = GetPrize(restoreIcons[i]);
                states.Add(GetPrizeState(prize, "win"));
                if (TryGetJackpotPrize(prize, out var jackpotPrize))
                {
                    jackpotPrize.Increase();
                }
            }
            message.Picks = 999;
            message["selectedIndexes"] = userChoices;
            message["selectedStates"] = states;
            message[JackpotsNames] = JackpotPrizes.Select(x => x.Name);
            message["jackpotsCounts"] = JackpotPrizes.Select(x => x.Count);
            // The restore selection is passed with -1 in place of a single selected index.
            message.SelectionArgs = new SelectionEventArgs(userChoices, -1);
            RestoreMessages.Add(message);
            // A restore that already holds 12 keys reopens the super-bonus view right after the
            // restored board.
            if (IsSuperBonusActive)
            {
                RestoreMessages.Add(new RoundMessage(MessageResult.WinNext)
                {
                    Name = "ShowSuperBonus"
                });
            }
            // The init message is played as round 0 without its start animation.
            return new NextRoundMessage(0, initMessage)
            {
                PlayStartAnimation = false
            };
        }

        private IMessageCore GetFinalMessage(MiniGame237BonusLevelResponse response)
        {
            var states = new List<string>();
            // A state is added only for unpicked indexes, in index order, to match
            // _notSelectedItems.
            for (var i = 0; i < response.values.Count; i++)
            {
                if (!_selectedItems.Contains(i))
                {
                    var prize = GetPrize(response.values[i]);
                    states.Add(GetPrizeState(prize, "dim"));
                }
            }
            return new RoundMessage(MessageResult.WinEnd)
            {
                ["notSelectedIndexes"] = _notSelectedItems,
                ["notSelectedStates"] = states
            };
        }

        protected override IRoundMessage GetFinishMessage(MiniGame237BonusLevelResponse response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);
            // The finish message also carries the winning jackpot name.
            message.SetValue(JackpotName, GetWinningJackpotName());
            return message;
        }

        /// <summary>
        /// This picks the first jackpot whose Count equals exactly three and is reached only from
        /// the finish path.
        /// </summary>
        private string GetWinningJackpotName() => JackpotPrizes.First(x => x.Count == JackpotCountToWin).Name;

        /// <summary>
        /// The bet is the average bet scaled by the initial line count, for example 0.5 × 20 = 10.
        /// </summary>
        private double GetBet() => _averageBet * InitialLines;
    }
}
