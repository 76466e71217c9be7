/*
 * Runs a nine-pick bonus round and keeps an animated panther cycling through randomly chosen idle
 * animations while the player picks. Initialize moves the current round scene under the holder
 * node and hooks the panther's animation states, and the action activator created in
 * CreateLoadingScreen replays a random idle whenever one of those animations ends. Each server
 * response becomes round messages whose win or lose outcome comes from the sign of the picked
 * icon. When the bonus state is Active, the still-hidden cells are revealed and finish messages
 * follow. The activator is then dropped, which ends the idle chain.
 */
using System;
using System.Linq;
using TelmeRia.Minigame.ActionPlugin;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using MinigameEngine.Core.Messaging;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Scene.V3;
using System.Collections.Generic;
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Infrastructure.Executor.Extensions;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame113 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Number of pickable cells; it also seeds the index list below, so the two stay in step.
        /// </summary>
        private const int PicksCount = 9;
        private readonly List<AbstractIntervalAction> _idleActions = new List<AbstractIntervalAction>();
        /// <summary>
        /// Indexes 0 to 8 not yet picked; picks in both live play and restore are removed from it,
        /// and what is left drives the final reveal.
        /// </summary>
        private readonly List<int> _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();
        /// <summary>
        /// Set to null after the finish messages, and ThrowPantherNextIdleState checks for that so
        /// no further idle animation is started.
        /// </summary>
        private ActionActivator _actionActivator;
        private ContainerNode _firstRoundHolder;
        private ControlNode _pantherObject;

        public MiniGame113(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(113, gameService, startParams, game)
        {
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.Picks = PicksCount;
            initMessage.SetValue("totalWin", bonusMessage.amount);
        }

        public override void CreateLoadingScreen()
        {
            // Built here, so it exists before Initialize hooks the animation callbacks that use
            // it; it runs on the game's frame pulse.
            _actionActivator = new ActionActivator(SlotsGame.FramePulse);
        }

        public override void Initialize()
        {
            _firstRoundHolder =
                Scene.GetParent().FindById<ContainerNode>("bonus_holder");

            // The round scene is taken off the main scene and re-parented under "bonus_holder", so
            // Stop can dispose it together with the holder's other children.
            Scene.RemoveSceneInUiThread(MiniGameEngine.CurrentRound.Scene);
            _firstRoundHolder.AddSceneAsChild(MiniGameEngine.CurrentRound.Scene);

            _pantherObject = _firstRoundHolder.FindById<ControlNode>("panthera_anim");

            // The "start" animation is hooked so the idle cycle begins when it ends, but it is not
            // added to the random pool.
            SubscribeToPantherIdleState(_pantherObject, "start", false);

            // Probes "idle0", "idle1" and so on until a state id is missing. For example, with
            // idle0 to idle2 present, the loop stops at idle3.
            for (var i = 0; ; i++)
                if (!SubscribeToPantherIdleState(_pantherObject, "idle" + i, true))
                    break;
        }

        private bool SubscribeToPantherIdleState(ControlNode obj, string name, bool addToList)
        {
            var state = obj.StateMachine.FindStateById(name);

            if (state == null)
                return false;

            // Enter actions shorter than 100 ms are neither hooked nor pooled, but true is still
            // returned so the probing loop goes on to the next name.
            if (state.EnterAction.DurationInMilliseconds < 100)
                return true;

            state.EnterAction.Done += ThrowPantherNextIdleState;
            if (addToList)
                _idleActions.Add(state.EnterAction);

            return true;
        }


        private void ThrowPantherNextIdleState()
        {
            if (_actionActivator == null)
                return;

            // Picks uniformly among the pooled idle actions and reuses the single activator, so
            // only one idle animation plays at a time.
            var index = RandomUtils.Next(0, _idleActions.Count);
            _actionActivator.Action = _idleActions[index];
            _actionActivator.Start();
        }

        public override void Stop()
        {
            base.Stop();
            _firstRoundHolder.RemoveAllChildren(ComponentRemoveMode.Dispose);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var selectedValueIndex = response.userSelection;
            // The picked value is indexed by the user's selection unless the response carries only
            // one icon. Its sign encodes the outcome: for example, -3 is sent as value 3 with
            // result Lose.
            var pick = response.icons.Count > 1 ? response.icons[selectedValueIndex] : response.icons[0];
            // Removed before the reveal lists are built, so the cell just picked is not revealed
            // again.
            _notSelectedIndexes.Remove(selectedValueIndex);
            var roundMessage = new RoundMessage(MessageResult.LoadScene);
            roundMessage.SetValue("selectedIndex", selectedValueIndex);
            roundMessage.SetValue("selectedValue", Math.Abs(pick));
            roundMessage.Result = pick > 0 ? MessageResult.Win : MessageResult.Lose;

            if (BonusGameState == BonusState.Active)
            {
                var indexes = new List<int>();
                var descriptions = new List<string>();
                for (var i = 0; i < _notSelectedIndexes.Count; i++)
                {
                    var index = _notSelectedIndexes[i];
                    // Stored as absolute values, with the sign turned into a "dim" or "win" state.
                    // For example, -4 becomes value 4 with state "dim".
                    var value = (int) response.icons[index];
                    indexes.Add(Math.Abs(value));
                    descriptions.Add(value < 0 ? "dim" : "win");
                }

                roundMessage.SetValue("notSelectedIndexes", _notSelectedIndexes);
                roundMessage.SetValue("notSelectedValues", indexes);
                roundMessage.SetValue("notSelectedStates", descriptions);
            }

            roundMessage.SetValue("totalWin", response.amount);
            roundMessage.SelectionArgs = GetSelectionArgs(response.userSelection);
            // This is an iterator. The finish steps below run only once the consumer enumerates
            // past this message.
            yield return roundMessage;

            if (BonusGameState == BonusState.Active)
            {
                var finisMsg = GetFinishMessage(response, GetFormula(response));
                finisMsg.SetValue("resultState", pick > 0 ? "win" : "lose");
                yield return new RoundMessage(MessageResult.LoadScene) {Result = MessageResult.FinishBonus};
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finisMsg);
                // Stopping and clearing the activator here ends the panther idle loop once the
                // round is over.
                _actionActivator.Stop();
                _actionActivator = null;
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            //restore userselection messages
            var initMessage = new RoundMessage(MessageResult.RestoreSelection);


            // The icon values are overwritten in place with their absolute values, so the response
            // object itself loses the win and lose signs.
            var allIcons = bonusMessage.icons;
            var restoreSelectionIndexes = bonusMessage.userChoices.ToList();
            
            // Restored picks are removed from the unpicked list, so a later final reveal skips
            // them.
            for (var i = 0; i < restoreSelectionIndexes.Count; i++)
                _notSelectedIndexes.Remove(restoreSelectionIndexes[i]);
            
            for (var i = 0; i < allIcons.Count; i++)
                allIcons[i] = Math.Abs(allIcons[i]);
            
            initMessage.SetValue("totalWin", bonusMessage.amount);
            initMessage.SetValue("selectedIndexes", restoreSelectionIndexes);
            initMessage.SetValue("selectedValues", allIcons);
            initMessage.SelectionArgs = new SelectionEventArgs(restoreSelectionIndexes);
            RestoreMessages.Add(initMessage);
            //next message
            var nextMsg = new RoundMessage(MessageResult.RestoreFinish);
            nextMsg.Picks = PicksCount;
            nextMsg.SetValue("totalWin", bonusMessage.amount);
            // Restoring continues at round 0 with a RestoreFinish message that re-announces the
            // nine picks and the total win.
            return new NextRoundMessage(0, nextMsg);
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            return base.GetFinishMessage(response, formula);
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // Builds "multiplier X bet = win", with the multiplier taken as totalWin divided by
            // totalbet. For example, a win of 500 on a bet of 50 gives "10 X 50 = 500", with each
            // number formatted by the helper.
            return string.Format("{0} X {1} = {2}",
                StringFormater.StringSeparatedByCommaFromNumber(
                    response.totalWin / response.totalbet),
                StringFormater.StringSeparatedByCommaFromNumber(response.totalbet),
                StringFormater.StringSeparatedByCommaFromNumber(response.totalWin));
        }
    }
}
