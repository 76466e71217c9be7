/*
 * Reshapes the scene around spins according to the active game zone in the spin response, and dims
 * the reels tooltip according to the current bet. Initialize looks up the scene nodes and derives
 * a bet threshold from the last denomination in the start-game response. It then replaces the
 * animations of the idle/free-spin-to-request transitions and the request-to-stop transitions with
 * factories that read GameStateMachine.Stop.CurrentResponse when each transition plays. The
 * darkening state is refreshed once at start and again on every BetChanged message.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.SlotCommon.Slot203;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;
using BetEvents = TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.Slot.Slot203
{
    public class Slot203ChangeReelFormatComponent : ListenerSlotComponent, IListener<BetEvents.BetChanged>
    {
        private readonly Slot203Config _config;
        private readonly Slot203Helper _slotHelper;
        private readonly AbstractIntervalAction _disableControllsAction;
        private readonly AbstractIntervalAction _enableControllsAction;
        protected AbstractNode _lockedReels;
        private AbstractNode _infoProgress;
        private AbstractNode _infoTooltipReels;
        private AbstractNode _infoTooltipReelsDarkening;
        private AbstractNode _infoBetPopup;
        private AbstractNode _goblinProgress;
        private AbstractNode _jackpotPanel;
        private double _denominationBet;

        public Slot203ChangeReelFormatComponent(Slot203Config config, Slot203Helper slotHelper)
        {
            _config = config;
            _slotHelper = slotHelper;

            // Both wrappers only post messages: the first sends PopupIsOpened and the second sends
            // Decelerate. They are built once and reused as the first and last steps of every zone
            // sequence.
            _disableControllsAction = new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>(), true);
            _enableControllsAction = new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync<ReelsEvents.Decelerate>(), true);
        }

        public override void Initialize()
        {
            base.Initialize();
            _lockedReels = MachineEnvironment.SlotScene.FindById<AbstractNode>("locked_reels");
            _infoProgress = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_progress");
            _infoTooltipReels = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_tooltip_reels");
            _infoTooltipReelsDarkening = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_tooltip_reels_dimmed");
            _infoBetPopup = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_bet_popup");
            _goblinProgress = MachineEnvironment.SlotScene.FindById<AbstractNode>("progress_goblin");
            _jackpotPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("jackpot");

            // Last() takes the final entry of the denomination feature list and throws if that
            // list is empty. GetBetValue turns it into the bet value that the tooltip darkening
            // compares against.
            int lastDenomination = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetDenominationFeature().Last();

            _denominationBet = MachineEnvironment.BetManager.GetBetValue(lastDenomination);

            // Transitions into the request step get a panel reset after their own animation.
            // Transitions out of it get the zone sequence before their own animation.
            AddAnimationOnTransitionBeforeMakeRequest(GameStateMachine.IdleToMakeRequest);
            AddAnimationOnTransitionBeforeMakeRequest(GameStateMachine.FreeSpinToMakeRequest);

            AddAnimationOnTransitionAfterMakeRequest(GameStateMachine.MakeRequestToStopRegularSpin);
            AddAnimationOnTransitionAfterMakeRequest(GameStateMachine.MakeRequestToStopBeginFreeSpin);
            AddAnimationOnTransitionAfterMakeRequest(GameStateMachine.MakeRequestToStopBonus);
            AddAnimationOnTransitionAfterMakeRequest(GameStateMachine.MakeRequestToStopFreeSpin);
            AddAnimationOnTransitionAfterMakeRequest(GameStateMachine.MakeRequestToStopScatter);

            // Called here so the tooltip has a correct state before any bet change arrives.
            UpdateInfoTooltipReelsDarkening();
        }

        public void Handle(BetEvents.BetChanged message)
        {
            UpdateInfoTooltipReelsDarkening();
        }

        private void UpdateInfoTooltipReelsDarkening()
        {
            long bet = MachineEnvironment.BetManager.FeatureValue;

            // A bet at or above the denomination threshold posts "encave", and a lower bet posts
            // "show". For example, with a threshold of 500, a bet of 500 posts "encave" and a bet
            // of 499 posts "show".
            _infoTooltipReelsDarkening.PostStateMachineEvent(bet >= _denominationBet ? "encave" : "show");
        }

        private AbstractIntervalAction CreateAnimationActionsBeforeMakeRequest(SpinResponse response, AbstractIntervalAction baseAnimation)
        {
            // With no response, or with zone 0, the transition plays only its original animation.
            if (response == null)
            {
                return baseAnimation;
            }

            int activeGameZone = response.GetActiveGameZone();

            if (activeGameZone == 0)
            {
                return baseAnimation;
            }

            // The original animation runs first, and then each panel returns to its default state.
            // The goblin progress is the exception: it hides instead when the helper reports the
            // goblin bonus as locked.
            return new SequenceInterval(new List<AbstractIntervalAction>
            {
                baseAnimation,
                _lockedReels.GetAnimation("default"),
                _infoProgress.GetAnimation("default"),
                _infoTooltipReels.GetAnimation("default"),
                _goblinProgress.GetAnimation(_slotHelper.IsGoblinBonusLocked(response) ? "hide" : "default"),
                _jackpotPanel.GetAnimation("default")
            });
        }

        private AbstractIntervalAction CreateAnimationActionsAfterMakeRequest(SpinResponse response, AbstractIntervalAction baseAnimation)
        {
            if (response == null)
            {
                return baseAnimation;
            }

            int activeGameZone = response.GetActiveGameZone();

            if (activeGameZone == 0)
            {
                return baseAnimation;
            }

            // The steps run in this order: controls are disabled, the panels hide, the
            // locked-reels node plays the zone animation, the controls message is sent, and then
            // the transition's own animation runs last.
            var actions = new List<AbstractIntervalAction>();

            actions.Add(_disableControllsAction);
            actions.Add(_infoProgress.GetAnimation("hide"));
            actions.Add(_infoTooltipReels.GetAnimation("hide"));
            actions.Add(_goblinProgress.GetAnimation("hide"));
            actions.Add(_jackpotPanel.GetAnimation("hide"));
            // The animation name is built from the zone number, so zone 2 plays "zone_2". The
            // scene must define a matching animation for every zone the server can send.
            actions.Add(_lockedReels.GetAnimation("zone_" + activeGameZone));

            // Only zone 1 also shows the bet info popup.
            if (activeGameZone == 1)
            {
                actions.Add(_infoBetPopup.GetAnimation("show"));
            }

            actions.Add(_enableControllsAction);
            actions.Add(baseAnimation);

            return new SequenceInterval(actions);
        }

        private void AddAnimationOnTransitionBeforeMakeRequest(ITransition transition)
        {
            // The transition's existing action is captured before SetLazyAnimation is called, so
            // the factory wraps that action rather than its own output.
            AbstractIntervalAction baseAnimation = transition.TransitionAction;

            // The lambda runs when the transition plays, not at setup, so it sees the response
            // that is current at that moment.
            transition.SetLazyAnimation(() => { return CreateAnimationActionsBeforeMakeRequest(GameStateMachine.Stop.CurrentResponse, baseAnimation); });
        }

        private void AddAnimationOnTransitionAfterMakeRequest(ITransition transition)
        {
            AbstractIntervalAction baseAnimation = transition.TransitionAction;

            transition.SetLazyAnimation(() => { return CreateAnimationActionsAfterMakeRequest(GameStateMachine.Stop.CurrentResponse, baseAnimation); });
        }
    }
}
