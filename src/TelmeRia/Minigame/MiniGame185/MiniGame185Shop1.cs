/*
 * A six-chest pick minigame runs on the V3 plugin base. Initialize finds the scene nodes item_0 to
 * item_5 and queues an idle animation on each, and every server response is turned into round
 * messages for the engine. The lists _selectedItems and _notSelectedItems record which chests have
 * been picked. Both the live pick path and the restore path move indexes from the second list to
 * the first, so the final reveal can dim the chests that were left. The prize kind of the latest
 * pick is kept in _jackpotWinState, and GetFinishMessage reads it later in the same enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.SlotCommon.Slot163;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.UI;
using Slots.Common.Utils;
using Slots.Common.Utils.AssetSystemExtensions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Attributes;
using Monosyne.Core;
using Monosyne.Ext;
using Monosyne.Tasks;
using Slots.Common;
using Slot = Slots.Common.Slot;
using System.Collections;
using Monosyne.Geometry;

namespace TelmeRia.Minigame.MiniGame185
{
    public class MiniGame185Shop1 : MiniGamePluginV3<BonusLevelResponse<BonusPrizeMessage>, Slot163Config>
    {
        /// <summary>
        /// Sets the chest count for the index ranges, the scene lookups and the message Picks
        /// value.
        /// </summary>
        private const int ItemsCount = 6;

        private readonly List<int> _selectedItems = new List<int>();
        /// <summary>
        /// Starts as 0..5. Removing an index that is not present does nothing, so a repeated pick
        /// leaves the list unchanged.
        /// </summary>
        private readonly List<int> _notSelectedItems;
        /// <summary>
        /// Holds "minor" or "multi" after a pick. It is null before any pick, which sends
        /// GetFinishMessage to its "default" branch.
        /// </summary>
        private string _jackpotWinState;
        private QueuedIdleStateAnimator _idleStateAnimator;

        public MiniGame185Shop1(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 185)
            : base(subGameId, gameService, startParams, game)
        {
            _notSelectedItems = new List<int>(Enumerable.Range(0, ItemsCount));
        }

        protected override string GetConfigFileName()
        {
            return "bonus/chest/chest.xml";
        }

        public override void Initialize()
        {
            base.Initialize();

            var scene = MiniGameEngine.CurrentRound.Scene;
            // The animator is driven by the frame pulse and stops when the plugin's cancellation
            // token is cancelled.
            _idleStateAnimator = new QueuedIdleStateAnimator(SlotsGame.FramePulse, CancellationTokenSource.Token);

            for (var i = 0; i < ItemsCount; i++)
            {
                // Node ids follow the pattern item_0 to item_5, so the scene must define all six.
                var item = scene.FindById<ControlNode>($"item_{i}");
                var stateItem = new IdleStateItem(item);
                _idleStateAnimator.AddItem(stateItem);
            }

            _idleStateAnimator.StartAnimationQueue();
        }

        /// <summary>
        /// This is an iterator, so its body, including the list updates, runs only as the engine
        /// enumerates the result.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(
            BonusLevelResponse<BonusPrizeMessage> response, int localSelection)
        {
            var selectionMessage = new RoundMessage
            {
                Result = MessageResult.Jump
            };

            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            // winningSet is used here as a position in bonusPrizeMessages, not as a prize id.
            var selectedMessage = response.bonusPrizeMessages[response.winningSet];
            var winValue = "x" + FormatWinValue(selectedMessage.multiplier);

            selectionMessage.Result = MessageResult.Win;
            selectionMessage.SetValue("selectedIndex", response.userSelection);
            selectionMessage.SetValue("selectedValue", winValue);
            // BI_WIN_WISE prizes show the "minor" state and every other type shows "multi".
            _jackpotWinState = response.bonusPrizeMessages[response.winningSet].type == BonusPrizeType.BI_WIN_WISE
                ? "minor"
                : "multi";
            selectionMessage.SetValue("selectedState", _jackpotWinState);

            if (_jackpotWinState == "multi")
            {
                // A "multi" pick shows averageBet times the multiplier, so 2.5 × 4 gives 10. A
                // "minor" pick shows the server's totalWin instead.
                var avg = response.averageBet * selectedMessage.multiplier;
                selectionMessage.SetValue("avg", avg.ToCommaSeparatedString());
            }
            else
            {
                selectionMessage.SetValue("avg", response.totalWin.ToCommaSeparatedString());
            }

            yield return selectionMessage;

            // When the bonus has finished, the pending message queue is stopped and cleared before
            // the reveal and last-round messages are yielded.
            if (BonusGameState == BonusState.Finished)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();

                yield return GetFinalMessage(response);

                var roundMessage = GetFinishMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, roundMessage);
                // This line runs only when the consumer asks for the element after the
                // NextRoundMessage.
                SendProgressiveCompletedEvent();
            }

            // This runs on every pick, once enumeration has gone past the messages above.
            _idleStateAnimator.Clear();
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<BonusPrizeMessage> bonusMessage)
        {
            // A null userChoices is treated as no picks.
            var userChoices = bonusMessage.userChoices?.ToList() ?? new List<int>();

            foreach (var userCoice in userChoices)
            {
                _selectedItems.Add(userCoice);
                _notSelectedItems.Remove(userCoice);
            }

            // Restored values use the absolute multiplier, so a negative multiplier still shows as
            // "x" followed by a positive number.
            var winMultipliers = GetFormattedMultupliers(bonusMessage.bonusPrizeMessages);

            var selectionMessage = new RoundMessage
            {
                Result = MessageResult.Selected
            };

            selectionMessage.SetValue("avg", bonusMessage.averageBet.ToCommaSeparatedString());
            selectionMessage.SetValue("selectedIndexes", userChoices);
            selectionMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            selectionMessage.SetValue("selectedValues", winMultipliers);
            selectionMessage.SelectionArgs = new SelectionEventArgs(userChoices);
            RestoreMessages.Add(selectionMessage);

            var startMessage = new RoundMessage
            {
                Result = MessageResult.Start
            };

            // The restored start round offers only the chests not yet picked, and it skips the
            // start animation.
            SetMessageValues(startMessage, _notSelectedItems, bonusMessage.averageBet);

            return new NextRoundMessage(0, startMessage)
            {
                PlayStartAnimation = false
            };
        }

        /// <summary>
        /// The non-generic IEnumerable lets callers pass either a list or a range. Picks is always
        /// set to ItemsCount.
        /// </summary>
        private void SetMessageValues(IRoundMessage message, IEnumerable indexes, double avgBet = 0)
        {
            message.SetValue("avg", avgBet.ToCommaSeparatedString());
            message.SetValue("indexes", indexes);
            message.Picks = ItemsCount;
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage,
            BonusLevelResponse<BonusPrizeMessage> bonusMessage)
        {
            // On a fresh start all chests are pickable.
            SetMessageValues(initMessage, Enumerable.Range(0, ItemsCount).ToList(), bonusMessage.averageBet);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        /// <summary>
        /// Builds the Finished message for the chests that were left. Each id in icons is matched
        /// against prize ids, and its type picks a "minor_dim" or "multi_dim" state.
        /// </summary>
        private IMessageCore GetFinalMessage(BonusLevelResponse<BonusPrizeMessage> response)
        {
            var dimStates = new List<string>();
            var multipliers = response.icons.Select(id => GetByIdMessage(id, response.bonusPrizeMessages));

            foreach (var multipler in multipliers)
            {
                dimStates.Add(multipler.type == BonusPrizeType.BI_WIN_WISE ? "minor_dim" : "multi_dim");
            }

            var finalMessage = new RoundMessage
            {
                Result = MessageResult.Finished
            };

            // The same not-selected list is sent as both the dim targets and the reveal indexes.
            finalMessage.SetValue("dimItems", _notSelectedItems);
            finalMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            finalMessage.SetValue("notSelectedValues", multipliers.Select(x => "x" + x.multiplier));
            finalMessage.SetValue("notSelectedStates", dimStates);

            return finalMessage;
        }

        /// <summary>
        /// First throws InvalidOperationException if no prize has the given id.
        /// </summary>
        private BonusPrizeMessage GetByIdMessage(long id, IList<BonusPrizeMessage> prizes)
        {
            return prizes.First(x => x.id == id);
        }

        private IEnumerable<string> GetFormattedMultupliers(IList<BonusPrizeMessage> multpliers)
        {
            return multpliers.Select(x => "x" + FormatWinValue(Math.Abs(x.multiplier)));
        }

        private string FormatWinValue(double win)
        {
            // Every shown multiplier is shortened with ToShortenedString at precision 3.
            return win.ToShortenedString(precision: 3);
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse<BonusPrizeMessage> response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);

            // After a "minor" pick, the finish message also carries the server's totalWin. Any
            // other state gets "default".
            if (_jackpotWinState == "minor")
            {
                message.SetValue("winState", "minor");
                message.SetValue("TotalWinResult", response.totalWin);
            }
            else
            {
                message.SetValue("winState", "default");
            }

            return message;
        }

        /// <summary>
        /// Adapts a chest node to the idle animator. Starting posts the "idle" event to the node's
        /// state machine, and stopping does nothing.
        /// </summary>
        internal class IdleStateItem : IIdleStatedItem
        {
            private readonly ControlNode _item;

            public IdleStateItem(ControlNode item)
            {
                _item = item;
            }

            public void StartIdleState()
            {
                _item.PostStateMachineEvent("idle");
            }

            public void StopIdleState()
            {
            }
        }
    }
}
