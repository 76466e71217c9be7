/*
 * Supplies Slot138 landing animations for the free-spin, regular and scatter spin components. All
 * three build the reel stop the same way. First they pass the stop state to every landing
 * animator. Then they return a sequential, anticipated stop action on the primary reel engine that
 * plays those landing animations as reels stop.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.Sounds.Win.Providers;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.SpinSlot.FreeSpinProcessor;
using TelmeRia.Core.Stop;
using TelmeRia.Shared.Slot.Sounds.RegularSpin;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot138.Animations
{
    /// <summary>
    /// Free-spin variant of the shared stop construction; the landing animator list is held by
    /// reference and shared with the action.
    /// </summary>
    internal class Slot138FreeSpinAnimationComponent : NoWinLinesFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot138FreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// Builds the stop from the regular spin config and regular sound model, like the other two
        /// components. The spinConfig and soundModel parameters are not used here.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response,
                                                                                 ISpinConfig spinConfig,
                                                                                 IReelSoundModel soundModel)
        {
            // Runs before the action is built, so every animator has processed the current stop
            // response before any reel lands.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Uses the first anticipator activator, or null if the environment has none.
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0, 
                                                       MachineEnvironment.ReelEngine, 
                                                       response.ViewReels,
                                                       GetRegularSpinConfig(), 
                                                       MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), 
                                                       MachineEnvironment.AnticipatorActivator.FirstOrDefault(), 
                                                       _landingAnimators);
        }   
    }

    /// <summary>
    /// Regular-spin variant with the same stop construction and the same call order.
    /// </summary>
    internal class Slot138RegularSpinAnimationComponent : NoWinLinesRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot138RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// Landing animators process the stop response first, then the stop action is created from
        /// the response's view reels.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0,
                                                       MachineEnvironment.ReelEngine,
                                                       response.ViewReels,
                                                       GetRegularSpinConfig(),
                                                       MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                                                       MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                                                       _landingAnimators);
        }
    }

    /// <summary>
    /// Scatter-spin variant with the same stop construction and the same call order.
    /// </summary>
    internal class Slot138ScatterAnimationComponent : NoWinLinesScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot138ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// As in the other two components, ProcessResponse must precede building the action so the
        /// landing animators match this response.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0,
                                                       MachineEnvironment.ReelEngine,
                                                       response.ViewReels,
                                                       GetRegularSpinConfig(),
                                                       MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                                                       MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                                                       _landingAnimators);
        }
    }
}
