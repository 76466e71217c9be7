/*
 * Builds the stop step for respin and free spin play and announces the start of respins. Every
 * engine stops in parallel through a sequential anticipated stop action with landing animation,
 * after the landing animators are processed against the current stop state. Both the normal start
 * of respins and their recovery send RespinEvents.Start before handing over to the base animation;
 * Slot189JackpotComponent is one listener for that message type.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot190.Animations
{
    internal class Slot190RespinFreeSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent
    {
        protected readonly IList<ILandingAnimator> LandingAnimators;

        public Slot190RespinFreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            LandingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, Core.BaseGame.Config.ISpinConfig spinConfig, Core.Sounds.IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);

            // Each engine takes the FreeSpinConfig from its own game config, and the sound model
            // argument is shared by all engines.
            return MultiEngineUtils.CreateAllEnginesParallelAction(
                _reelEngines,
                i =>
                    new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                        i,
                        _reelEngines[i],
                        _responseHolder.SubViewReels[i],
                        _gameConfigs[i].FreeSpinConfig,
                        _gameConfigs[i].AnticipationConfig,
                        soundModel,
                        MachineEnvironment.AnticipatorActivator[i],
                        LandingAnimators
                    ));
        }

        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            // The message goes out when the animation is built, before base creates it, so
            // listeners react ahead of the animation running.
            MachineEnvironment.EventAggregator.SendMessage<RespinEvents.Start>();
            return base.StopToBeginRespinsAnimation(current);
        }

        protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            // Recovery sends the same message, so listeners cannot tell a resumed respin start
            // from a fresh one.
            MachineEnvironment.EventAggregator.SendMessage<RespinEvents.Start>();
            return base.RespinsRecoveryAnimation(current);
        }
    }
}
