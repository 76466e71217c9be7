/*
 * Runs a three-pick bonus round on top of the MiniGamePluginV3 base and turns each server
 * BonusLevelResponse into round messages for the minigame engine. Restoring an interrupted round
 * replays every earlier pick through ConvertResponseToMessage, so live and restored picks produce
 * the same messages. Each picked value gets a state string from GetItemState. When BonusGameState
 * reaches Collect, every value is revealed, the message queue is stopped and cleared, and the
 * finishing round is sent. The top panel is hidden while the game runs.
 */
using TelmeRia.Slot.Events.TopPanelEvents;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

namespace TelmeRia.Minigame
{
    public class MiniGame106 : MiniGamePluginV3.MiniGamePluginV3
    {
        private const int MaxPicks = 3;
        private const string ValuesKey = "Values";
        private const string StatesKey = "States";
        private const string WinStateKey = "WinState";

        public MiniGame106(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(106, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();
            // Hidden only after base.Start has run; Stop shows it again after base.Stop.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        #region Override

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // Set before the base call so the base sees three picks.
            initMessage.Picks = MaxPicks;
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var selections = bonusMessage.userChoices.ToList();
            for (int i = 0; i < selections.Count; ++i)
            {
                // Each earlier pick is wrapped in its own response whose icons hold only the value
                // stored at the same index, then converted like a live click.
                RestoreMessages.AddRange(ConvertResponseToMessage(new BonusLevelResponse
                {
                    userSelection = selections[i],
                    icons = new List<long>
                    {
                        bonusMessage.values[i]
                    }
                }, selections[i]));
            }

            var message = new NextRoundMessage(0, new RoundMessage(MessageResult.GameBonus)
            {
                Picks = MaxPicks
            })
            {
                // The intro animation plays only when nothing had been picked yet.
                PlayStartAnimation = selections.Count == 0
            };

            return message;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var selectionArgs = GetSelectionArgs(response.userSelection);

            // With a positive amount the value comes from the clicked slot; otherwise the last
            // icon is used, which for a restored pick is its single stored value.
            var itemValue = response.amount > 0 ? response.icons[response.userSelection] : response.icons.Last();
            var item = new RoundMessage(MessageResult.GameBonus)
            {
                Result = MessageResult.ItemClickWithResult,
                SelectionArgs = selectionArgs,
                SelectedValue = itemValue
            };
            item.SetValue(WinStateKey, GetItemState(itemValue));
            yield return item;

            // Outside Collect the engine is only asked for the next round.
            if (BonusGameState != BonusState.Collect)
            {
                yield return new RoundMessage(MessageResult.CallNextGame);
            }
            else
            {
                yield return GetFinalMessage(response, selectionArgs);
                // This runs only when the caller asks for the item after the reveal message,
                // because the iterator is lazy.
                StopMessagesQueue(true);
                ClearMessagesQuery();

                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(response, null));
            }
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse response, SelectionEventArgs selectionArgs)
        {
            var message = new RoundMessage(MessageResult.GameBonus)
            {
                Result = MessageResult.ItemsVisible,
                SelectionArgs = selectionArgs
            };

            message.SetValue(ValuesKey, response.icons);
            // One state per value, in the same order as Values.
            message.SetValue(StatesKey, response.icons.Select(GetItemState));

            return message;
        }

        #endregion
        
        /// <summary>
        /// A negative value becomes a multiplier label, e.g. -5 gives "x5"; zero and positive
        /// values give "other".
        /// </summary>
        private string GetItemState(long value)
        {
            return value >= 0
                ? "other"
                : string.Format("x{0}", Math.Abs(value));
        }
    }
}
