/*
 * Builds the Slot211 win-line animations on top of the Slot196 regular-spin component. For regular
 * spins it creates one Slot211RegularSpinLineAction per reel engine and runs them in parallel,
 * with the multiplier change appended inside each engine's action. For auto spins it keeps the
 * base animation and runs the multiplier change once after it.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot196.Animations;
using TelmeRia.Slot.Slot.Slot211.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot211.Animations
{
    internal class Slot211RegularSpinAnimationComponent : Slot196RegularSpinAnimationComponent
    {
        private readonly Slot211MultiplierFeatureComponent _multiplierFeatureComponent;

        public Slot211RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators, Slot211MultiplierFeatureComponent multiplierFeatureComponent)
            : base(landingAnimators)
        {
            _multiplierFeatureComponent = multiplierFeatureComponent;
        }

        /// <summary>
        /// Every per-engine collection is read with the same i as _reelEngines, so they must line
        /// up by index. All engines share one multiplier component, so its change action is queued
        /// once per engine.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(
                _reelEngines,
                i => new Slot211RegularSpinLineAction(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i],
                    _slotParams.MultiLineModels[i],
                    _linesRenderObjects[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    "repeated",
                    _multiWildsIndexes[i],
                    _multiBonusIndexes[i],
                    _multiScattersIndexes[i],
                    soundModelFactory.GetWinSound(),
                    _multiplierFeatureComponent));
        }

        /// <summary>
        /// The multiplier change starts only after the whole base auto-spin animation ends.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new SequenceInterval(
                base.CreateAutoSpinsLineAnimation(response, soundModelFactory),
                _multiplierFeatureComponent.GetImmediatelyChangeMultiplierAction()
            );
        }
    }
}
