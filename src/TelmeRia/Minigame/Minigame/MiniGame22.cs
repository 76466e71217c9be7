/*
 * Runs a two-stage pick bonus. An intro pick sets the starting lives and the character, which also
 * selects one of four garden rooms, and then each garden pick spends a life. `_converter` holds
 * the handler that turns the next server response into round messages: it starts as `Intro`, and
 * `Intro` swaps in `Garden`. A restore skips the intro by rebuilding lives, room and picked items
 * from the response. `_selectedItems` and `_notSelectedItems` record which of the 24 items are
 * open, and the final round dims every item not yet picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Slot.Events;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Monosyne.Ext;
using Monosyne.Renderers;
using TelmeRia;
using ProgressiveBonusCompleted = TelmeRia.Shared.Slot.Events.SlotEvents.ProgressiveBonusCompleted;

namespace TelmeRia.Minigame.Minigame
{
    public class MiniGame22 : MiniGamePluginV3<BonusLevelResponse>
    {
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Set to `Intro` by the constructor and to `Garden` by `Intro` or `CreateRestoreMessages`,
        /// so each response is routed by the current stage.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _converter;
        private int _selectedCharacter;
        private readonly List<int> _selectedItems = new List<int>();
        /// <summary>
        /// Starts as item indexes 0..23 and shrinks as items are picked or restored. It is also
        /// sent as the restored indexes of each garden selection.
        /// </summary>
        private readonly List<int> _notSelectedItems = Enumerable.Range(0, ItemsCount).ToList();
        private const int ItemsCount = 24;
        /// <summary>
        /// Picks remaining in the garden. A negative `levelAmount` raises it (see `Garden`).
        /// </summary>
        private int _lives = 0;

        public MiniGame22(IGameService gameService, MinigameStartParams startParams, IDispatcher dispatcher, SlotsGame game)
            : base(22, gameService, startParams, game)
        {
            _dispatcher = dispatcher;
            _converter = Intro;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            return _converter(response);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var startMessage = new RoundMessage(MessageResult.Any) { Result = MessageResult.ToMinigameStart };
            _converter = Garden;
            // Remaining lives are the level budget not yet used, e.g. `bonusMaxLevel` 10 and
            // `bonusLevel` 4 leave 6 picks.
            _lives = bonusMessage.bonusMaxLevel - (int)bonusMessage.bonusLevel;
            var numberOfRoom = bonusMessage.GetAdditionalValue("NUMBER_OF_ROOM", 0);
            _selectedCharacter = numberOfRoom;

            startMessage.Picks = _lives;
            startMessage.SetValue("picksLeft", _lives);

            var selectedIndexes = new List<int>() ;
            var selectedValues = new List<int>() ;
     
            var dimIndexes = new List<int>();
            var dimValues = new List<int>();

            // Each `icons[i]` is a picked item index paired with `values[i]`. Positive values go
            // to the selected lists and the rest are drawn again as pick badges. `values` is read
            // with the same index, so it must be at least as long as `icons`.
            if (bonusMessage.icons != null)
            {
                for (int i = 0; i < bonusMessage.icons.Count; i++)
                {
                    if (bonusMessage.values[i] > 0)
                    {
                        selectedValues.Add(bonusMessage.values[i]);
                        selectedIndexes.Add((int)bonusMessage.icons[i]);
                    }
                    else
                    {
                        dimValues.Add(bonusMessage.values[i]);
                        dimIndexes.Add((int)bonusMessage.icons[i]);
                    }

                    _notSelectedItems.Remove((int)bonusMessage.icons[i]);
                    _selectedItems.Add((int)bonusMessage.icons[i]);
                }
            }

            startMessage.DynamicActions.Add("AddPicksAction", AddPicksAction(dimIndexes, dimValues));
            startMessage.SetValue("selectedPicks", dimIndexes);
            startMessage.SetValue("selectedIndexes", selectedIndexes);
            startMessage.SetValue("selectedValues", selectedValues);
            startMessage.SetValue("totalWin", bonusMessage.amount);
            startMessage.SelectionArgs = new SelectionEventArgs(selectedIndexes);

            RestoreMessages.Add(startMessage);

            var garden = new RoundMessage(MessageResult.Any) { Result = MessageResult.OpenBonus };
            // Resumes straight into the garden room for the stored character, with no start
            // animation.
            return new NextRoundMessage((int)GetRoomNumber(numberOfRoom), garden) { PlayStartAnimation = false }; //room
        }

        /// <summary>
        /// Maps character 0..3 to the four garden rooms. Any other value falls back to the first
        /// room.
        /// </summary>
        private MiniGame22Rounds GetRoomNumber(int index)
        {
            switch (index)
            {
                case 0:
                    return MiniGame22Rounds.Garden1;
                case 1:
                    return MiniGame22Rounds.Garden2;
                case 2:
                    return MiniGame22Rounds.Garden3;
                case 3:
                    return MiniGame22Rounds.Garden4;
                default:
                    return MiniGame22Rounds.Garden1;
            }
        }

        /// <summary>
        /// Lives are the icon value at the chosen position, e.g. selection 2 with icons [3,5,7]
        /// gives 7 picks. Because this is an iterator, the room entry and the switch to `Garden`
        /// happen only as the caller pulls further messages.
        /// </summary>
        private IEnumerable<IMessageCore> Intro(BonusLevelResponse response)
        {
            _lives = (int)response.icons[(int)response.userSelection];
            var roundMessage = new RoundMessage(MessageResult.Any)
            {
                Result = MessageResult.IntroEnd,
                AllValues = response.icons.Cast<object>(),
                SelectionArgs = GetSelectionArgs((int)response.userSelection)
            };
            yield return roundMessage;

            _selectedCharacter = roundMessage.SelectionArgs.ValueToServer;
            yield return new NextRoundMessage((int)GetRoomNumber(roundMessage.SelectionArgs.ValueToServer), GetStartGardenMessage());

            // Runs only when enumeration goes past the last yield. Until then further responses
            // would still reach `Intro`.
            _converter = Garden;
        }

        /// <summary>
        /// Deferred so the badges are attached to whatever round is current when the action runs.
        /// With no current round it does nothing.
        /// </summary>
        private AbstractIntervalAction AddPicksAction(List<int> indexes, List<int> values, bool isDim = false)
        {
            return new FuncIntervalAction(() =>
            {
                var currentRound = MiniGameEngine.CurrentRound;

                if (currentRound == null)
                {
                    return;
                }

                for (int i = 0; i < indexes.Count; i++)
                {
                    LoadPicksView(indexes, values, isDim, currentRound, i);
                }
            }, true);
        }

        /// <summary>
        /// Loads one badge scene, dims it if requested, shows `values[i]` as text and parents it
        /// under the node `item{indexes[i]}`. For example, indexes [5] and values [-2] put a "-2"
        /// badge under `item5`. If the scene fails to load, nothing is added.
        /// </summary>
        private void LoadPicksView(List<int> indexes, List<int> values, bool isDim, IRound currentRound, int i)
        {
            var scene = currentRound.Scene;
            var picks = ResourceManager.LoadScene("bonus/round/picks.object", "root");

            if (picks == null)
            {
                return;
            }

            if (isDim)
            {
                picks.GetStateMachine().SendEvent(new ParamEvent<string>("dim"));
            }

            ((BitmapTextNode)picks.FindById<BitmapTextNode>("picks_text")).TextLineRenderer.Text = values[i].ToString();
            var parent = scene.FindById<ControlNode>($"item{indexes[i]}");

            parent.AddChild(picks);
        }

        /// <summary>
        /// Records the pick, builds its reveal message and, once the bonus state reports
        /// completion, appends the reveal-all and end rounds.
        /// </summary>
        private IEnumerable<IMessageCore> Garden(BonusLevelResponse response)
        {
            var startMessage = new RoundMessage(MessageResult.Any);
            _selectedItems.Add((int)response.userSelection);
            _notSelectedItems.Remove((int)response.userSelection);

            // Computed before any bomb adjustment, so it is simply one less than the lives held
            // before this pick.
            startMessage.SetValue("picksLeftOnClick", (_lives - 1));

            // A negative level amount marks a bomb. Subtracting it adds picks: with 4 lives and
            // -3, lives become 7 and then 6 after the decrement below. A badge with the amount is
            // placed on the picked item.
            if (response.levelAmount < 0)
            {
                int selectedValue = (int)response.levelAmount;
                _lives -= selectedValue;
                startMessage.Result = MessageResult.OpenPickWithBomb;
                startMessage.DynamicActions.Add("AddPicksAction", AddPicksAction(new List<int>() { (int)response.userSelection }, new List<int>() { selectedValue }));
            }
            else
            {
                startMessage.Result = MessageResult.OpenPick; 
            }

            _lives -= 1;

            startMessage.SelectionArgs = GetSelectionArgs((int)response.userSelection);
            startMessage.SelectionArgs.RestoredIndex.AddRange(_notSelectedItems);

            startMessage.Picks = _lives;
            startMessage.SetValue("winAmount", response.amount);
            startMessage.SetValue("selectedIndex", (int)response.userSelection);
            startMessage.SetValue("picksLeft", _lives);
            startMessage.SetValue("selectedValues", response.levelAmount);

            yield return startMessage;

            // Read after the pick message has been consumed, because the iterator resumes only
            // when the next message is requested.
            var bonusGameState = this.BonusGameState;
            if (bonusGameState == BonusState.Complete)
            {
                // Queued messages are dropped so the reveal and end rounds follow the last pick
                // directly.
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetFinalMessage(response);

                var finalMessage = GetFinishMessage(response, GetFormula(response));
                yield return new NextRoundMessage((int)MiniGame22Rounds.End, finalMessage);
                // Sent only if enumeration continues past the end-round message.
                EventAggregator.SendMessageAsync(new ProgressiveBonusCompleted());
            }
        }

        private IRoundMessage GetStartGardenMessage()
        {
            var startMessage = new RoundMessage(MessageResult.Any);
            startMessage.Result = MessageResult.PreRoundStart;
            startMessage.Picks = _lives;
            startMessage.SetValue("picksLeft", _lives);
            return startMessage;
        }

        /// <summary>
        /// Walks `icons` by position and skips positions already picked. A positive icon goes to
        /// the dim-state lists. Zero or a negative value goes to the dim-pick lists, which also get
        /// dimmed badges carrying that value.
        /// </summary>
        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            var dimStates = new List<int>();
            var dimItems = new List<int>();
            var dimValues = new List<int>();
            var dimPicks = new List<int>();

            for (int i = 0; i < response.icons.Count; i++)
            {
                if (!_selectedItems.Contains(i))
                {
                    if (response.icons[i] > 0)
                    {
                        dimStates.Add((int)response.icons[i]);
                        dimItems.Add(i);
                    }
                    else
                    {
                        dimValues.Add((int)response.icons[i]);
                        dimPicks.Add(i);
                    }
                }
            }

            var roundMessage = new RoundMessage(MessageResult.Any);
            roundMessage.Result = MessageResult.RoundEnd;
            roundMessage.SetValue("dimStates", dimStates);
            roundMessage.SetValue("dimItems", dimItems);
            roundMessage.SetValue("dimPicks", dimPicks);
            roundMessage.DynamicActions.Add("AddPicksAction", AddPicksAction(dimPicks, dimValues, true));

            return roundMessage;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula)
        {
            var message = base.GetFinishMessage(response, formula);
            message.IsShare = false;
            // Points the win display at the character chosen in the intro or restored from
            // `NUMBER_OF_ROOM`.
            message.SetValue("winState", $"item_{_selectedCharacter}");
            return message;
        }

        /// <summary>
        /// Builds "multiplier X bet = win", e.g. win 500 and bet 50 give "10 X 50 = 500" with comma
        /// formatting.
        /// </summary>
        private string GetFormula(BonusLevelResponse response)
        {
            return (response.totalWin / response.totalbet).ToCommaSeparatedString() + " X " + response.totalbet.ToCommaSeparatedString() + " = " + response.totalWin.ToCommaSeparatedString();
        }
    }
}
