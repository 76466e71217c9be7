/*
 * Free-spin animation for the multi-engine scaled machine that adds two things to the base
 * behaviour. After each free-spin line action it plays the progressive component's free-spins end
 * action. Its stop action stops all engines in parallel, with landing animations.
 * BaseLandingAnimator.ProcessResponse gets the Stop state and the shared animators before the
 * per-engine stop actions are built.
 */
namespace TelmeRia.Slot.Slot.Slot203.Animations
{
    using Core.BaseGame.Config;
    using Core.Interfaces;
    using Core.ReelNetAPI;
    using Monosyne.Actions.Interval;
    using Actions.Stop;
    using Components.LandingAnimator;
    using MultiEngine.Actions.Lines;
    using MultiEngine.Actions.Scale;
    using Slot.Slot234.Progressive;
    using TelmeRia.Slot.MultiEngine;
    using System.Collections.Generic;
    using Core.Sounds;
    using ReelsEngine.V2ToV3Migration;

    internal class Slot203FreeSpinsAnimationComponent : MultiEngineScaleFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        private readonly Slot203JackpotPanelProgressiveComponent _progressiveComponent;

        public Slot203FreeSpinsAnimationComponent(
            IList<ILandingAnimator> landingAnimators,
            Slot203JackpotPanelProgressiveComponent progressiveComponent)
        {
            this._landingAnimators = landingAnimators;
            this._progressiveComponent = progressiveComponent;
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            var currentFreeSpinAction = base.BuildFreeSpinLineAction(response, spinConfig);

            // SeriesAction lets the base line action finish before FreeSpinsEndAction starts.
            return new Monosyne.Actions.SeriesAction(currentFreeSpinAction, this._progressiveComponent.FreeSpinsEndAction);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(this.GameStateMachine.Stop, this._landingAnimators);

            // Builds one stop action for each engine index i and runs them in parallel. Each uses
            // engine i's reel engine, sub view reels, free-spin config, anticipation config and
            // anticipator activator, while all share the sound model and the same landing animator
            // list.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(this._reelEngines, this._gameConfigs, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                    i,
                    this._reelEngines[i],
                    this._responseHolder.SubViewReels[i],
                    this._gameConfigs[i].FreeSpinConfig,
                    this._gameConfigs[i].AnticipationConfig,
                    soundModel,
                    this.MachineEnvironment.AnticipatorActivator[i],
                    this._landingAnimators));
        }
    }
}
