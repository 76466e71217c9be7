/*
 * Runs a pick-based bonus minigame. The player first chooses a character, and the icon value at
 * that choice becomes the starting number of picks. Each later pick is moved from the unselected
 * list to the selected list. A pick with a negative level amount is a sack that grants extra picks
 * and gets a picks overlay. When the bonus completes, unpicked items are dimmed and the game jumps
 * to the End round. Server responses pass through a swappable converter delegate, which starts on
 * the intro converter and switches to the round converter for later responses. A restored session
 * rebuilds lives, lists and overlays from the saved response before resuming.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

using ReelsEngine.V2ToV3Migration;

using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame.Minigame
{
    /// <summary>
    /// Relies on the base plugin to call ConvertResponseToMessage for each server response and
    /// CreateRestoreMessages when resuming a saved session.
    /// </summary>
    public class MiniGame32 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Enumerates available Minigame's rounds.
        /// </summary>
        private enum MiniGame32Rounds
        {
            /// <summary>
            /// Intro round.
            /// </summary>
            Intro = 0,

            /// <summary>
            /// Garden 1 round.
            /// </summary>
            Garden1 = 1,

            /// <summary>
            /// Garden 2 round.
            /// </summary>
            Garden2 = 2,

            /// <summary>
            /// Garden 3 round.
            /// </summary>
            Garden3 = 3,

            /// <summary>
            /// End round.
            /// </summary>
            End = 4,
        }

        /// <summary>
        /// Keys under which values are stored on round messages handed to the minigame engine.
        /// </summary>
        private const string PicksLeftMsgKey = "picksLeft";
        private const string PicksLeftOnClickMsgKey = "picksLeftOnClick";
        private const string SelectedPicksMsgKey = "selectedPicks";
        private const string DimStatesMsgKey = "dimStates";
        private const string DimItemsMsgKey = "dimItems";
        private const string DimPickItemsMsgKey = "dimPickItems";
        private const string TotalWinMsgKey = "totalWin";
        private const string WinStateMsgKey = "winState";
        private const string AddPicksActionMsgKey = "AddPicksAction";

        /// <summary>
        /// "item{0}" locates a round scene container by item index, and "item_{0}" builds the win
        /// state name from the selected character.
        /// </summary>
        private const string RoundItemPattern = "item{0}";
        private const string WinItemPattern = "item_{0}";

        private const string PicksTextFieldId = "picks_text";
        private const string DimmedPickStateId = "result_pick_dim";
        /// <summary>
        /// Seeds _notSelectedItems with the indexes 0 to 23.
        /// </summary>
        private const int ItemsCount = 24;

        /// <summary>
        /// Holds whichever converter handles the next response; it is set to IntroResponseConverter
        /// at construction and to RoundResponseConverter after the intro or on restore.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _responseConverter;

        /// <summary>
        /// One index serves both for the room passed to getRoomNumber and for the win state name in
        /// GetFinishMessage.
        /// </summary>
        private int _selectedCharacter;
        private int _lives;

        /// <summary>
        /// Together these two lists split the item indexes into picked and unpicked; each handled
        /// pick is added to one and removed from the other, and List.Remove ignores an index that
        /// is absent.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();
        private readonly List<int> _notSelectedItems = Enumerable.Range(0, ItemsCount).ToList();

        /// <summary>
        /// Initializes a new instance of a minigame based on passed game service,
        /// minigame's parameters and the game.
        /// </summary>
        /// <param name="gameService">A game service to work with.</param>
        /// <param name="startParams">The minigame starting parameters.</param>
        /// <param name="game">The game to run minigame with.</param>
        public MiniGame32(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(32, gameService, startParams, game)
        {
            this._responseConverter = this.IntroResponseConverter;
        }

        /// <summary>
        /// Starts this minigame.
        /// </summary>
        public override void Start()
        {
            base.Start();

            // Hides the top panel while the minigame runs; Stop shows it again after the base
            // stop.
            this.EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        /// <summary>
        /// Stops this minigame.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            this.EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        /// <summary>
        /// Converts a minigame's response received from server into a set of messages that 
        /// will be sent to a minigame engine.
        /// </summary>
        /// <param name="response">A response to convert.</param>
        /// <param name="localSelection">A locally selected server-ready selection index.</param>
        /// <returns>A set of messages.</returns>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // The messages depend only on the response and on which converter is currently active.
            return this._responseConverter(response);
        }

        /// <summary>
        /// Creates restoring messages based on response.
        /// </summary>
        /// <param name="bonusMessage">A server response.</param>
        /// <returns>A next round message.</returns>
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // A restored session is already past the intro, so later responses must go to the
            // round converter.
            this._responseConverter = this.RoundResponseConverter;

            // A missing NUMBER_OF_ROOM reads as 0, which getRoomNumber maps to Garden1.
            int lastNumberOfRoom = bonusMessage.GetAdditionalValue<int>("NUMBER_OF_ROOM", 0);
            this._selectedCharacter = lastNumberOfRoom;
            List<int> failsByRoom = bonusMessage.GetAdditionalValueList<int>("FAILS");
            // Lives start from the FAILS entry for the saved room, so that list needs an entry at
            // this index.
            this._lives = failsByRoom[lastNumberOfRoom];
            if (bonusMessage.values != null && bonusMessage.values.Count > 0)
            {
                // Replays earlier picks: each value costs one life, and a negative value first
                // adds its magnitude. Starting from 5 with values [10, -3, 20], lives go to 4,
                // then 6, then 5.
                foreach (int value in bonusMessage.values)
                {
                    if (value < 0)
                    {
                        this._lives += Math.Abs(value);
                    }

                    this._lives--;
                }
            }

            var indexes = new List<int>();
            var values = new List<int>();
            var sacks = new List<int>();
            var sacksValues = new List<long>();
            // Icons and values are paired by position. A positive value marks a prize item at that
            // icon index, while zero or a negative value marks a sack, recorded together with its
            // value for the overlay.
            if (bonusMessage.icons != null)
            {
                for (int i = 0; i < bonusMessage.icons.Count; i++)
                {
                    if (bonusMessage.values[i] > 0)
                    {
                        values.Add(bonusMessage.values[i]);
                        indexes.Add((int)bonusMessage.icons[i]);
                    }
                    else
                    {
                        sacksValues.Add(bonusMessage.values[i]);
                        sacks.Add((int)bonusMessage.icons[i]);
                    }

                    this._notSelectedItems.Remove((int)bonusMessage.icons[i]);
                    this._selectedItems.Add((int)bonusMessage.icons[i]);
                }
            }

            // The restore action carries remaining lives, sack and prize indexes, prize values,
            // total win and the action that puts pick overlays back on the sacks.
            var picksMessage = new RoundMessage(MessageResult.RestoreAction);
            picksMessage.Picks = this._lives;
            picksMessage.SetValue(MiniGame32.PicksLeftMsgKey, this._lives);
            picksMessage.SetValue(MiniGame32.SelectedPicksMsgKey, sacks);
            picksMessage.SetValue("selectedIndexes", indexes);
            picksMessage.SetValue("selectedValues", values);
            picksMessage.SetValue(MiniGame32.TotalWinMsgKey, bonusMessage.amount);
            picksMessage.DynamicActions.Add(MiniGame32.AddPicksActionMsgKey, this.AddPicksAction(sacks, sacksValues));
            picksMessage.SelectionArgs = new SelectionEventArgs(indexes, -1);
            this.RestoreMessages.Add(picksMessage);

            // Resumes in the saved room without replaying the round start animation.
            return new NextRoundMessage((int)this.getRoomNumber(lastNumberOfRoom), new RoundMessage(MessageResult.PlayAction))
            {
                PlayStartAnimation = false,
            };
        }

        /// <summary>
        /// Builds a deferred action, so the scene lookup happens when the action runs. If no round
        /// is current, it does nothing. Otherwise, for each paired index and value, it loads
        /// picks.object, writes the value into its text field and attaches it under the matching
        /// item container. When isDim is set, it also posts the dimmed pick state.
        /// </summary>
        private AbstractIntervalAction AddPicksAction(List<int> indexes, List<long> values, bool isDim = false)
        {
            return new FuncIntervalAction(() =>
            {
                IRound round = this.MiniGameEngine.CurrentRound;
                if (round == null)
                {
                    return;
                }

                for (int i = 0; i < indexes.Count; i++)
                {
                    AbstractNode scene = this.GetContentManager("bonus/round").Load<AbstractNode>("picks.object");
                    if (scene != null)
                    {
                        ((AbstractTextRendererNode)scene.FindById<BitmapTextNode>(MiniGame32.PicksTextFieldId)).TextRenderer.Text = values[i].ToString();
                        round.Scene.FindById<ContainerNode>(string.Format(MiniGame32.RoundItemPattern, indexes[i])).AddChild(scene);
                        if (isDim)
                        {
                            scene.PostStateMachineEvent(MiniGame32.DimmedPickStateId);
                        }
                    }
                }
            }, true);
        }

        /// <summary>
        /// Sets lives from the icon at the chosen position; for icons [3, 5, 4] and selection 1,
        /// the player gets 5 picks. It yields a start message that shows every icon, then the
        /// next-round message for the chosen garden.
        /// </summary>
        private IEnumerable<IMessageCore> IntroResponseConverter(BonusLevelResponse response)
        {
            this._lives = (int)response.icons[(int)response.userSelection];

            var introMessage = new RoundMessage(MessageResult.Start);
            introMessage.AllValues = response.icons.Cast<object>();
            introMessage.SelectionArgs = this.GetSelectionArgs(response.userSelection);

            yield return introMessage;

            // Runs only when the consumer advances past the first message, after the selection
            // args are built.
            this._selectedCharacter = introMessage.SelectionArgs.ValueToServer;
            var picksMessage = new RoundMessage(MessageResult.StartAction);
            picksMessage.Picks = this._lives;
            picksMessage.SetValue(MiniGame32.PicksLeftMsgKey, this._lives);
            yield return new NextRoundMessage((int)this.getRoomNumber(this._selectedCharacter), picksMessage);

            // Sits after the last yield, so the switch happens only once the enumeration runs to
            // its end.
            this._responseConverter = this.RoundResponseConverter;
        }

        /// <summary>
        /// Handles one pick per response: records the index, builds a win or fail message with
        /// updated lives, and appends the closing messages when the bonus has completed.
        /// </summary>
        private IEnumerable<IMessageCore> RoundResponseConverter(BonusLevelResponse response)
        {
            this._selectedItems.Add((int)response.userSelection);
            this._notSelectedItems.Remove((int)response.userSelection);

            var roundMessage = new RoundMessage(MessageResult.Win);
            // Shows the count just after spending this pick, before any sack bonus is added.
            roundMessage.SetValue(MiniGame32.PicksLeftOnClickMsgKey, this._lives - 1);
            // A negative level amount marks a sack: it adds the magnitude of the first icon, and
            // an empty icon list adds 0. With 3 lives and icon -2, picksLeftOnClick is 2 and lives
            // end at 4.
            if (response.levelAmount < 0D)
            {
                this._lives += (int)Math.Abs(response.icons.FirstOrDefault());
                roundMessage.Result = MessageResult.Fail;
                roundMessage.DynamicActions.Add(MiniGame32.AddPicksActionMsgKey, this.AddPicksAction(new List<int> { response.userSelection }, response.icons));
            }
            else
            {
                roundMessage.Result = MessageResult.Start;
            }

            this._lives--;
            roundMessage.SelectionArgs = this.GetSelectionArgs(response.userSelection);
            // Every still-unpicked index goes to the restored set of the selection args.
            roundMessage.SelectionArgs.RestoredIndex.AddRange(this._notSelectedItems);
            roundMessage.Picks = this._lives;
            roundMessage.SetValue("winAmount", response.amount);
            roundMessage.SetValue("selectedIndex", response.userSelection);
            roundMessage.SetValue(MiniGame32.PicksLeftMsgKey, this._lives);
            roundMessage.SetValue("selectedValues", response.levelAmount);
            yield return roundMessage;

            // On completion, the pending queue is stopped and cleared before the dim and end
            // messages are yielded. The ProgressiveBonusCompleted event is sent only after the
            // consumer moves past the final yield.
            if (this.BonusGameState == BonusState.Completed)
            {
                this.StopMessagesQueue(true);
                this.ClearMessagesQuery();
                yield return this.GetFinalMessage(response);
                yield return new NextRoundMessage((int)MiniGame32Rounds.End, this.GetFinishMessage(response, this.getFormula(response)));
                this.EventAggregator.SendMessageAsync(new ProgressiveBonusCompleted(null));
            }
        }

        /// <summary>
        /// Walks the response icons by position and skips positions already selected. Positive
        /// icons add their values to the dim states. Other icons become dimmed pick overlays at
        /// their positions and are removed from _notSelectedItems, so dimItems then lists only the
        /// remaining unpicked positions without overlays.
        /// </summary>
        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            List<int> itemsToDim = new List<int>();
            List<long> picksToDimValues = new List<long>();
            List<int> picksToDim = new List<int>();
            for (int i = 0; i < response.icons.Count; i++)
            {
                if (this._selectedItems.Contains(i))
                {
                    continue;
                }

                if (response.icons[i] > 0)
                {
                    itemsToDim.Add((int)response.icons[i]);
                }
                else
                {
                    picksToDimValues.Add((int)response.icons[i]);
                    picksToDim.Add(i);
                    this._notSelectedItems.Remove(i);
                }
            }

            var dimMessage = new RoundMessage(MessageResult.FinishAction);
            dimMessage.SetValue(MiniGame32.DimStatesMsgKey, itemsToDim);
            // Passes the live list itself rather than a snapshot.
            dimMessage.SetValue(MiniGame32.DimItemsMsgKey, this._notSelectedItems);
            dimMessage.SetValue(MiniGame32.DimPickItemsMsgKey, picksToDim);
            dimMessage.DynamicActions.Add(MiniGame32.AddPicksActionMsgKey, this.AddPicksAction(picksToDim, picksToDimValues, true));
            return dimMessage;
        }

        /// <summary>
        /// Turns off sharing and names the win state after the chosen character, so character 2
        /// yields "item_2".
        /// </summary>
        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            IRoundMessage message = base.GetFinishMessage(response, formula);
            message.IsShare = false;
            message.SetValue(MiniGame32.WinStateMsgKey, string.Format(MiniGame32.WinItemPattern, this._selectedCharacter));
            return message;
        }

        /// <summary>
        /// Maps character indexes 0, 1 and 2 to the three garden rounds; any other index falls back
        /// to Garden1.
        /// </summary>
        private MiniGame32Rounds getRoomNumber(int index)
        {
            switch (index)
            {
                case 0:
                    return MiniGame32Rounds.Garden1;
                case 1:
                    return MiniGame32Rounds.Garden2;
                case 2:
                    return MiniGame32Rounds.Garden3;
                default:
                    return MiniGame32Rounds.Garden1;

            }
        }

        /// <summary>
        /// Builds the text "multiplier x bet = win", where the multiplier is totalWin divided by
        /// totalbet; a win of 500 on a bet of 50 gives a multiplier of 10.
        /// </summary>
        private string getFormula(BonusLevelResponse response)
        {
            return $"{(response.totalWin / response.totalbet).ToCommaSeparatedString()} x {response.totalbet.ToCommaSeparatedString()} = {response.totalWin.ToCommaSeparatedString()}";
        }
    }
}
