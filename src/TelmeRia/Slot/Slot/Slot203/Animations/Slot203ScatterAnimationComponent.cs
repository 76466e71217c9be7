/*
 * Scatter spin animation for the multi-engine scaled machine whose stop action stops the engines
 * in series, with landing animations from the shared animator list. It first passes the Stop state
 * and those animators to BaseLandingAnimator.ProcessResponse.
 */
namespace TelmeRia.Slot.Slot.Slot203.Animations
{
    using Monosyne.Actions.Interval;
    using MultiEngine.Actions.Lines;
    using MultiEngine.Actions.Scale;
    using Components.LandingAnimator;
    using Core.ReelNetAPI;
    using Actions.Stop;
    using Common.Infra;
    using TelmeRia.Slot.MultiEngine;
    using System.Collections.Generic;

    internal class Slot203ScatterAnimationComponent : MultiEngineScaleScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot203ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            this._landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(this.GameStateMachine.Stop, this._landingAnimators);

            // Engines stop one after another. Each engine i uses its own reel engine, sub view
            // reels, anticipation config and anticipator activator, plus a spin config picked from
            // the slot state.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(this._reelEngines, this._gameConfigs, i => new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                i,
                this._reelEngines[i],
                this._responseHolder.SubViewReels[i],
                MultiEngineUtils.GetSpinConfig(this._slotState, this._gameConfigs[i]),
                this._gameConfigs[i].AnticipationConfig,
                this.GetRegularSoundModel(),
                this.MachineEnvironment.AnticipatorActivator[i],
                this._landingAnimators));
        }
    }
}
