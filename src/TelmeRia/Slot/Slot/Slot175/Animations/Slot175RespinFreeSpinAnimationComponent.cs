/*
 * Builds the reel animations for slot 175 respin rounds: the stop that begins respins, stops
 * during respins, and the restart, recovery and end of a round. Initialize creates one nudging
 * generator that every stop action built here shares, so it must run before any stop is built.
 * Before each stop, the state machine's stop state is passed to the landing animators. The opening
 * spin then gets a Slot175ReSpinSlotStopAction and later spins get a Slot175SlotStopAction, both
 * given the current response and the stop state's previous response. Start is sent on the event
 * aggregator when respins begin or are recovered, and End when they finish.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Reels;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events.RespinEvents;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot175.Animations
{
    internal class Slot175RespinFreeSpinAnimationComponent : RespinFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        /// <summary>
        /// Null until Initialize runs, which builds it from the machine environment's event
        /// aggregator.
        /// </summary>
        private Slot175NudgingGenerator _nudgingGenerator;

        public Slot175RespinFreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            _nudgingGenerator = new Slot175NudgingGenerator(MachineEnvironment.EventAggregator);
        }

        protected override AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current)
        {
            // Landing animators get the stop state before the stop action is built, because that
            // action reads their per-reel delays.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return CreateRequestToStopBeginRespinsAnimation(current);
        }

        private AbstractIntervalAction CreateRequestToStopBeginRespinsAnimation(SpinResponse response)
        {
            // Always uses the regular spin config and sound model. A null or empty
            // AnticipatorActivator gives a null activator.
            return new Slot175ReSpinSlotStopAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator?.FirstOrDefault(),
                _landingAnimators,
                response,
                GameStateMachine.Stop.PreviousResponse,
                _nudgingGenerator);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Passes the stop state to the landing animators here too, the same step the opening
            // stop takes first.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new Slot175SlotStopAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                MachineEnvironment.GameConfig.AnticipationConfig,
                soundModel,
                MachineEnvironment.AnticipatorActivator?.FirstOrDefault(),
                response,
                GameStateMachine.Stop.PreviousResponse,
                _nudgingGenerator);
        }

        protected override AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current, SpinResponse previous)
        {
            // An uninterrupted free spin stops with the free-spin config and sounds; otherwise the
            // regular ones are used.
            bool isFreeSpinNotInterrupted = FreeSpinWasNotInterrupted(current, previous);

            ISpinConfig spinConfig = isFreeSpinNotInterrupted ? MachineEnvironment.GameConfig.FreeSpinConfig : GetRegularSpinConfig();
            IReelSoundModel soundModel = isFreeSpinNotInterrupted ? MachineEnvironment.FreeSpinSoundModel : GetRegularSoundModel();

            return CreateSlotStopAction(current, spinConfig, soundModel);
        }

        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            // Start is sent when this method builds the animation, before the free-spin start
            // animation is created.
            MachineEnvironment.EventAggregator.SendMessage<Start>();
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            // Recovery only sends Start, wrapped in an action so it happens when the action runs
            // rather than when it is built.
            return new FuncIntervalAction(() =>
            {
                MachineEnvironment.EventAggregator.SendMessage<Start>();
            }, true);
        }

        protected override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            // Win lines are built only during regular free spins or autospins; otherwise an empty
            // action follows the End message.
            var winLineWithSplitScreenAction = _slotState.IsRegularFreespins || _slotState.IsAutospins
                ? BuildReSpinLineAction(current, MachineEnvironment.GameConfig.FreeSpinConfig)
                : new EmptyIntervalAction();
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    MachineEnvironment.EventAggregator.SendMessage<End>();
                }, true),
                winLineWithSplitScreenAction);
        }
    }
}
