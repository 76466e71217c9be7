/*
 * Runs a two-stage pick bonus. In the intro round the player's pick sets how many picks they get.
 * In the stage round, on a 16-item board, each pick either pays coins or, as a negative value,
 * grants extra picks. ConvertResponseToMessage forwards each server response to whichever handler
 * _converterDelegate holds: it starts as Intro and is switched to Stage by the start button click
 * or by a restore. _picksCount and _selectedIndexes are shared by the handlers, the restore replay
 * and the finish reveal, so a restore must leave them as live play would. Start and Stop hide and
 * reshow the top panel.
 */
using System.Collections.Generic;
using System.Linq;

using TelmeRia.Minigame.MiniGamePluginV3;

using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

using MinigameEngine.Core.Messaging;
using MinigameEngine.CoreInterfaces;
using MinigameEngine.Infrastructure.Messaging;

using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;


using System;

using TelmeRia.Slot.Events.TopPanelEvents;

namespace TelmeRia.Minigame
{
    public class MiniGame91 : MiniGamePluginV3.MiniGamePluginV3
    {
        //
        // Constants
        //

        private const int MaxPicksCount = 16;

        //
        // Fields
        //

        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _converterDelegate;
        /// <summary>
        /// Looked up in the intro round's scene; its click handler unsubscribes itself before
        /// moving the game on.
        /// </summary>
        private ButtonNode _startGameBtn;
        /// <summary>
        /// Picks the player has left; each stage pick spends one, and a negative result adds its
        /// magnitude back.
        /// </summary>
        private int _picksCount;
        /// <summary>
        /// Board indexes already opened, so FinishMessage reveals only the items left closed.
        /// </summary>
        private readonly List<int> _selectedIndexes = new List<int>();

        //
        // Ctor
        //

        public MiniGame91(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(91, gameService, startParams, game)
        {
            _converterDelegate = Intro;
        }

        //
        // Methods
        //

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        // || Protected

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // In the intro round, hooks the scene's "start" button so a click moves the game to
            // the stage round.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                _startGameBtn = MiniGameEngine.CurrentRound.Scene.BfSearch<ButtonNode>("start");
                _startGameBtn.Clicked += OnStartGameBtnClicked;
            }
            base.OnUserSelection(sender, e);
        }

        // || Protected, virtual

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // NUMBER_OF_ROOM (default 0) indexes into the FAILS list to give the starting picks
            // count, so FAILS needs an entry at that index.
            int responsesCount = bonusMessage.GetAdditionalValue<int>("NUMBER_OF_ROOM", 0);
            List<int> fails = bonusMessage.GetAdditionalValueList<int>("FAILS");
            _picksCount = fails[responsesCount];
            // On restore, icons hold the opened board indexes and values hold their results, read
            // as parallel lists.
            List<int> indexes = bonusMessage.icons?.Select(x => (int)x).ToList();
            List<int> values = bonusMessage.values;
            // A restored game resumes directly in the stage round, so the intro handler is
            // skipped.
            _converterDelegate = Stage;
            if (indexes != null && values != null)
            {
                RoundMessage message = new RoundMessage(MessageResult.Internal) { Result = MessageResult.Restore };
                string[] states = new string[values.Count];
                int[] corrValues = new int[values.Count];
                // Replays the pick arithmetic of Stage: starting at 5 with values [100, -2, 50]
                // gives 4, then 3 + 2 = 5, then 4 picks left.
                for (int i = 0; i < values.Count; i++)
                {
                    --_picksCount;
                    states[i] = values[i] < 0 ? "win_picks" : "win_coins";
                    if (values[i] < 0)
                    {
                        // A negative value is extra picks, shown as a positive count with state
                        // win_picks.
                        corrValues[i] = values[i]*-1;
                        _picksCount += corrValues[i];
                    }
                    else
                    {
                        corrValues[i] = values[i];
                    }
                }
                message.AllValues = corrValues.Cast<object>();
                message.SelectionArgs = new SelectionEventArgs(indexes, -1);
                _selectedIndexes.AddRange(indexes);
                message.States = states;
                RestoreMessages.Add(message);
            }
            RoundMessage work = new RoundMessage(MessageResult.Internal)
            {
                Result = MessageResult.WorkRestore,
                TotalWin = (int)bonusMessage.amount
            };
            work.SetValue("UserPicks", _picksCount);
            // Items still closed: 16 minus those already opened, or all 16 when values is null.
            work.Picks = MaxPicksCount - (values?.Count ?? 0);
            work.SelectionArgs = new SelectionEventArgs(0) {RestoreDefaults = true};
            // Targets round 1, the stage round, skipping the intro.
            return new NextRoundMessage(1, work);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(
            BonusLevelResponse response, int localSelection)
        {
            return _converterDelegate(response);
        }

        // || Private

        private void OnStartGameBtnClicked()
        {
            // Unsubscribing first keeps a repeated click from sending a second Show message.
            _startGameBtn.Clicked -= OnStartGameBtnClicked;
            IRoundMessage message = new RoundMessage(MessageResult.Internal)
            {
                Result = MessageResult.Show,
                TotalWin = 0
            };
            message.SetValue("UserPicks", _picksCount);
            message.Picks = MaxPicksCount;
            MiniGameEngine.ProceedMessage(new NextRoundMessage(1, message), false);
            // Switched only after the Show message is proceeded, so every response from here on
            // goes to Stage.
            _converterDelegate = Stage;
        }

        private IEnumerable<IMessageCore> Intro(BonusLevelResponse response)
        {
            // The icon under the intro pick is the number of picks granted for the stage round.
            _picksCount = (int)response.icons[response.userSelection];
            IRoundMessage message = new RoundMessage(MessageResult.Internal)
            {
                Result = MessageResult.Result,
                AllValues = response.icons.Cast<object>(),
                SelectionArgs = GetSelectionArgs(response.userSelection)
            };
            yield return message;
        }

        private IEnumerable<IMessageCore> Stage(BonusLevelResponse response)
        {
            // Each pick costs one before its result is applied.
            --_picksCount;
            double amount = response.amount;
            double value = response.levelAmount;
            var message = new RoundMessage(MessageResult.Internal);
            message.SetValue("UserPicks", _picksCount);
            message.SelectionArgs = GetSelectionArgs(response.userSelection);
            _selectedIndexes.Add(response.userSelection);
            if (value > 0)
            {
                message.Result = MessageResult.Result;
                message.SetValue("WinAmount", value);
                message.SetValue("TotalWinAmount", amount);
            }
            else
            {
                // A non-positive levelAmount means extra picks. For example, -3 with 2 picks left
                // after the decrement gives 5, which is sent as TotalWinAmount instead of a coin
                // total. A zero also lands here and adds nothing.
                int val = (int)value * -1;
                _picksCount += val;
                message.Result = MessageResult.Fail;
                message.SetValue("WinAmount", val);
                message.SetValue("TotalWinAmount", _picksCount);
            }
            yield return message;
            // When the server ends the bonus, queued messages are dropped first. The unopened
            // items are then revealed, and the finish sequence jumps to the last round.
            if (BonusGameState == BonusState.OutOfGame)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return FinishMessage(response); 
                yield return new RoundMessage(MessageResult.Internal)
                {
                    Result = MessageResult.Finish
                };
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex,
                    GetFinishMessage(response, BonusHelper.GetFinishFormula(response.totalWin, response.totalbet)));
            }
        }

        private IMessageCore FinishMessage(BonusLevelResponse response)
        {
            IRoundMessage fullMessage = new RoundMessage(MessageResult.Internal)
            {
                Result = MessageResult.FinishManager, 
                SelectionArgs = GetSelectionArgs(response.userSelection)
            };
            // Arrays are sized for unopened items only, and j packs them in board order. For
            // example, icons [10, -3, 20, 5] with [0, 2] opened gives values [3, 5] and states
            // [dim_picks, dim_coins].
            string[] states = new string[response.icons.Count - _selectedIndexes.Count];
            int[] corrValues = new int[response.icons.Count - _selectedIndexes.Count];
            for (int i = 0, j = 0; i < response.icons.Count; i++)
            {
                if (!_selectedIndexes.Contains(i))
                {
                    if (response.icons[i] < 0)
                    {
                        corrValues[j] = (int)response.icons[i] * -1;
                        states[j] = "dim_picks";
                    }
                    else
                    {
                        corrValues[j] = (int)response.icons[i];
                        states[j] = "dim_coins";
                    }
                    ++j;
                }
            }
            fullMessage.States = states;
            fullMessage.AllValues = corrValues.Cast<object>();
            return fullMessage;
        }
    }
}
