/*
 * Regular-spin animation for the multi-engine scaled machine whose stop action stops the engines
 * one after another, each stop playing landing animations from the shared animator list.
 * BaseLandingAnimator.ProcessResponse receives the Stop state and the animators before the actions
 * are built.
 */
namespace TelmeRia.Slot.Slot.Slot203.Animations
{
    using Monosyne.Actions.Interval;
    using MultiEngine.Actions.Lines;
    using MultiEngine.Actions.Scale;
    using Core.ReelNetAPI;
    using Actions.Stop;
    using Common.Infra;
    using Components.LandingAnimator;
    using TelmeRia.Slot.MultiEngine;
    using System.Collections.Generic;

    internal class Slot203RegularSpinAnimationComponent : MultiEngineScaleRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot203RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            this._landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(this.GameStateMachine.Stop, this._landingAnimators);

            // Series, not parallel: engine i stops only after engine i−1 has stopped. Each
            // engine's spin config comes from MultiEngineUtils.GetSpinConfig using the current
            // slot state, and GetRegularSoundModel is called once per engine.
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
