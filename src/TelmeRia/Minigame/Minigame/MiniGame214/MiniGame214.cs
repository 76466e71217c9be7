/*
 * Runs a two-round pick bonus in which each server response becomes a sequence of round messages
 * for the minigame engine: a reveal of the picked item, a wheel spin for free prizes, and then
 * either a dimmed reveal of the unpicked items followed by a finish popup or a switch to the
 * second round. The unpicked-index list and the accumulated coin win are shared across all message
 * builders; the win is kept in prize units and multiplied by the average bet only when it is
 * written for display. A repeating reminder timer is stopped when a response is converted,
 * restarted after its messages are consumed, and stopped on Stop and Dispose. A restore path
 * rebuilds first-round picks from saved selections or jumps straight to the second round.
 */
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Common.Utils;
using TelmeRia.Slot.SlotCommon.Slot153;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Minigame.Minigame.MiniGame188;
using TelmeRia.Slot.Events.MiniGameEvents;

namespace TelmeRia.Minigame.Minigame.MiniGame214
{
    public class MiniGame214 : MiniGamePluginV3<BonusLevelResponse<Slot188BonusPrizeMessage>>
    {
        private const string CurrentWinAmount = "currentWinAmount";
        private const string SelectedBoardState = "selectedBoardState";
        private const string SelectedWheelState = "selectedWheelState";
        private const string SelectedSectors = "selectedSectors";
        private const string WinWheelState = "winWheelState";

        private const string WheelWinAnim = "win_5";

        private const string CoinsItemState = "coins_";
        private const string WheelItemState = "wheel_";
        private const string IreneItemState = "irene_";

        private const string IrenePopupPageState = "irene";

        /// <summary>
        /// Interval of the repeating reminder, passed unchanged to GameTimer.
        /// </summary>
        private const int ReminderTime = 10000;

        private const int FirstRoundItemsCount = 24;
        private const int SecondRoundItemsCount = 4;

        private const int CoinsUniqPrizes = 8;
        private const int IrenePrizeId = 7;

        private const int WheelRoundId = 0;
        private const int IreneRoundId = 1;
        private const int FinalRoundId = 2;

        private const int FirstRoundId = 1;
        private const int SecondRoundId = 2;

        /// <summary>
        /// Indexes still pickable in the current round; selections outside this list are ignored,
        /// and it is replaced with 0..3 when the second round starts.
        /// </summary>
        private List<int> _notSelectedItems;
        /// <summary>
        /// Only ever set to true, so once the second round starts, every later reveal uses
        /// second-round item states.
        /// </summary>
        private bool _isSecondRoundPlaying;
        /// <summary>
        /// Running total of coin prizes in prize units, before the average-bet multiplier.
        /// </summary>
        private double _currentWin;

        private GameTimer _remindTimer;

        public MiniGame214(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 214)
            : base(subGameId, gameService, startParams, game)
        {
            _notSelectedItems = new List<int>(Enumerable.Range(0, FirstRoundItemsCount));
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse<Slot188BonusPrizeMessage> bonusMessage)
        {
            // The start message is also stamped with the current amount, which is 0 on a fresh
            // instance, so the display starts cleared.
            initMessage.Picks = FirstRoundItemsCount;
            SetCurrentAmount(initMessage, bonusMessage.averageBet);
            base.InitializeStartMessage(initMessage, bonusMessage);

            EventAggregator.SendMessage<Slot153Events.BonusStart>(null);
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();

            _remindTimer?.Stop();

            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // Only the first round creates the timer here; it is not started until a response has
            // been fully converted.
            if (e.RoundIndex == FirstRoundId)
            {
                if (e.RoundContext.Result == MessageResult.Response || e.RoundContext.Result == MessageResult.Session)
                {
                    CreateTimer();
                }
            }
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse<Slot188BonusPrizeMessage> response, int localSelection)
        {
            // Because this is an iterator, the stop and reset run on the first MoveNext, not when
            // the method is called.
            if(_remindTimer != null)
            {
                _remindTimer.Stop();
                _remindTimer.Reset();
            }
            // Single throws if levelAmount matches no prize definition, or more than one.
            var prize = StartBonusGameMessage.bonusPrizeMessages.Single(x => x.id == (int)response.levelAmount);

            yield return CreateCommonRoundWinMessage(response, prize);

            if (prize.type == BonusPrizeType.Free)
            {
                yield return CreateWheelMessage(prize);
            }

            // A nonzero bonusLevel means the pick ends the current round; the following branches
            // pick between finishing the game and moving to the second round.
            if (response.bonusLevel != 0)
            {
                if (BonusGameState == BonusState.Started)
                {
                    // Pending queued messages are stopped and cleared so that the dim and finish
                    // messages follow the win reveal directly.
                    StopMessagesQueue(true);
                    ClearMessagesQuery();

                    if (response.bonusLevel == FinalRoundId)
                    {
                        yield return CreateCommonRoundDimmedMessage(response);
                        // At the final level the Irene popup page is never shown, whatever prize
                        // was picked.
                        yield return CreateFinishPopupMessage(response, false);
                    }
                    else
                    {
                        yield return CreateCommonRoundDimmedMessage(response);
                        yield return CreateFinishPopupMessage(response, prize.id == IrenePrizeId);
                    }
                }
                else
                {
                    // Passing true makes the first-round dim message play the "win_5" wheel
                    // animation before the switch to round two.
                    yield return CreateCommonRoundDimmedMessage(response, true);
                    yield return CreateSecondRoundStartMessage();
                }
            }

            // This runs only after the caller has consumed every yielded message. The timer is
            // created here if OnRoundReady has not already done so.
            CreateTimer();
            _remindTimer.Start();
        }

        private RoundMessage CreateCommonRoundWinMessage(BonusLevelResponse<Slot188BonusPrizeMessage> response, Slot188BonusPrizeMessage prize)
        {
            // Removing the pick first keeps it out of the dim message built later for the same
            // response.
            _notSelectedItems.Remove(response.userSelection);

            // For example, a coins prize in round one gives "coins_win", and the Irene prize in
            // round two gives "irene_win".
            var prizeState = _isSecondRoundPlaying ? GetSecondRoundItemStateByPrize(prize) : GetFirstRoundItemStateByPrize(prize);
            // Only coin prizes add to the total; wheel and other types count as 0.
            var win = prize.type == BonusPrizeType.Coins ? prize.coinsPrize : 0;

            _currentWin += win;

            var message = new RoundMessage(MessageResult.Block);
            message.SetValue("selectedIndex", response.userSelection);
            message.SetValue("selectedState", prizeState + "win");
            message.SetValue("selectedValue", win);

            if (!_isSecondRoundPlaying)
            {
                // For example, a total of 5 with averageBet 200 is shown as 1000, formatted by
                // ToCommaSeparatedString.
                SetCurrentAmount(message, response.averageBet);
                var boardState = win > 0 ? "win" : "default";
                message.SetValue(SelectedBoardState, boardState);
            }

            return message;
        }

        private NextRoundMessage CreateFinishPopupMessage(BonusLevelResponse<Slot188BonusPrizeMessage> response, bool isMainPrizeFound)
        {
            var message = new RoundMessage(MessageResult.PlayCommonMessage);
            // Selects the popup page: "irene" when the main prize was found, otherwise "default".
            message.SetValue("selectedState", isMainPrizeFound ? IrenePopupPageState : "default");
            message.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());

            // Jumps straight to the engine's last round and skips any rounds in between.
            return new NextRoundMessage(MiniGameEngine.LastRoundIndex, message);
        }

        private NextRoundMessage CreateSecondRoundStartMessage()
        {
            // Must run before any second-round reveal, because the reveal and dim builders read
            // both this list and the flag.
            _notSelectedItems = new List<int>(Enumerable.Range(0, SecondRoundItemsCount));
            _isSecondRoundPlaying = true;

            var message = new RoundMessage(MessageResult.PlayCommonMessage);
            return new NextRoundMessage(SecondRoundId, message);
        }

        private RoundMessage CreateWheelMessage(Slot188BonusPrizeMessage prize)
        {
            var message = new RoundMessage(MessageResult.PlayWheelMessage);
            // The wheel state is the prize id minus 8, so prize id 10 gives "win_2".
            message.SetValue(SelectedWheelState, "win_" + (prize.id - 8));
            return message;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<Slot188BonusPrizeMessage> response)
        {
            // A saved level of 1 resumes directly in round two; first-round picks are not rebuilt.
            if(response.bonusLevel == IreneRoundId)
            {
                return CreateSecondRoundStartMessage();
            }

            // Indexes and icon ids are parallel lists: the prize for selectedIndexes[i] is
            // selectedValues[i].
            var selectedIndexes = response.GetNewLevelChoice();
            var selectedValues = response.GetRestoredIcons();

            var _selectedIndexes = new List<int>();
            var selectedSituations = new List<string>();
            var selectedPrizes = new List<string>();
            var selectedSectors = new List<int>();

            // Picks is read before the RemoveAll below, so it holds the count before the restored
            // picks are removed.
            var message = new RoundMessage(MessageResult.Session)
            {
                Picks = _notSelectedItems.Count
            };

            if (!selectedValues.IsNullOrEmpty())
            {
                _notSelectedItems.RemoveAll(x => selectedIndexes.Contains(x));

                for (int i = 0; i < selectedIndexes.Count; i++)
                {
                    var index = selectedIndexes[i];

                    // Repeated indexes are handled once, so their wins are not added twice.
                    if (!_selectedIndexes.Contains(index))
                    {
                        // Looks up prizes in the response's own prize list, not in the start
                        // message's list used by the live path.
                        var prize = response.bonusPrizeMessages.Single(x => x.id == selectedValues[i]);

                        var win = prize.type == BonusPrizeType.Coins ? prize.coinsPrize : 0;

                        _currentWin += win;

                        _selectedIndexes.Add(index);
                        // The value is truncated to a whole number and shortened with floor
                        // rounding by FormatWinValue.
                        selectedPrizes.Add(FormatWinValue(win));

                        selectedSituations.Add(GetFirstRoundItemStateByPrize(prize) + "static");

                        if(prize.type == BonusPrizeType.Free)
                        {
                            selectedSectors.Add(prize.id - 8);
                        }
                    }
                }

                // Passes every saved index, repeats included, along with -1.
                message.SelectionArgs = new SelectionEventArgs(selectedIndexes, -1);
            }

            message.SetValue("selectedStates", selectedSituations);
            message.SetValue("selectedIndexes", _selectedIndexes);
            message.SetValue("selectedValues", selectedPrizes);
            message.SetValue(SelectedSectors, selectedSectors);

            SetCurrentAmount(message, response.averageBet);

            // The session message is queued for replay, while the returned layout message opens
            // round one without its start animation.
            RestoreMessages.Add(message);

            var layoutMessage = new RoundMessage(MessageResult.PlayCommonMessage);
            SetCurrentAmount(layoutMessage, response.averageBet);

            return new NextRoundMessage(FirstRoundId, layoutMessage) { PlayStartAnimation = false };
        }

        private IMessageCore CreateCommonRoundDimmedMessage(BonusLevelResponse<Slot188BonusPrizeMessage> response, bool isWinCurrentRound = false)
        {
            var getStateByPrize = _isSecondRoundPlaying ? (Func<Slot188BonusPrizeMessage, string>)GetSecondRoundItemStateByPrize : GetFirstRoundItemStateByPrize;

            // Each unpicked index is mapped to its icon id in response.icons, then to a prize
            // definition; First throws if an id has no definition.
            var notSelectedPrizes = _notSelectedItems
                .Select(x => response.icons[x])
                .ToList()
                .Select(id => StartBonusGameMessage.bonusPrizeMessages.First(x => x.id == id))
                .ToList();
            
            var message = new RoundMessage(MessageResult.DimCommonMessage);
            message.SetValue("notSelectedIndexes", _notSelectedItems);
            message.SetValue("notSelectedStates", notSelectedPrizes.Select(x => getStateByPrize(x) + "dim"));
            // Lists the coinsPrize of every unpicked item, whatever its prize type.
            message.SetValue("notSelectedValues", notSelectedPrizes.Select(x => x.coinsPrize));

            if (!_isSecondRoundPlaying)
            {
                message.SetValue(WinWheelState, isWinCurrentRound ? WheelWinAnim : "off");
            }

            return message;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Clicks on already-picked or out-of-range items are dropped; accepted ones pause the
            // round before the selection reaches the base class.
            if (_notSelectedItems.Contains(e.ValueToServer))
            {
                MiniGameEngine.CurrentRound.Pause();
                base.OnUserSelection(sender, e);
            }
        }

        protected string GetFirstRoundItemStateByPrize(Slot188BonusPrizeMessage prize)
        {
            return prize.type == BonusPrizeType.Coins ? CoinsItemState : WheelItemState;
        }

        protected string GetSecondRoundItemStateByPrize(Slot188BonusPrizeMessage prize)
        {
            return prize.id == IrenePrizeId ? IreneItemState : CoinsItemState;
        }

        protected void SetCurrentAmount(IRoundMessage message, double averageBet)
        {
            var currentWinAmount = _currentWin * averageBet;
            message.SetValue(CurrentWinAmount, currentWinAmount.ToCommaSeparatedString());
        }

        protected string FormatWinValue(double win)
        {
            // The cast to long drops fractions before shortening, so 1234.9 becomes 1234 first.
            return ((long)win).ToShortenedString(3, 1, "#.#", Slots.Common.Utils.TypeExtensions.RoundingMode.Floor);
        }

        private void RemindUserToClick()
        {
            var message = new RoundMessage(MessageResult.ShowReminder);
            MiniGameEngine.ProceedMessage(message, false);
        }

        private void CreateTimer()
        {
            if (_remindTimer == null)
            {
                // Created at most once per instance and driven by the game's frame pulse; an
                // interval timer fires repeatedly until it is stopped.
                _remindTimer = new GameTimer(ReminderTime, Scene.Game.FramePulse, GameTimer.TimerMode.Interval);
                _remindTimer.Elapsed += RemindUserToClick;
            }
        }

        public override void Dispose()
        {
            _remindTimer?.Stop();

            if(_remindTimer != null)
            {
                // Unsubscribing before base.Dispose stops a later tick from sending a reminder
                // into a disposed game.
                _remindTimer.Elapsed -= RemindUserToClick;
            }
            
            base.Dispose();
        }
    }
}
