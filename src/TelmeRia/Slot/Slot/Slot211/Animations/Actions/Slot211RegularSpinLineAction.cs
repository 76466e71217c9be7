/*
 * Line animation for Slot211 regular spins that works like the Slot119 version, except that its
 * all-lines blink is followed by the multiplier component's immediate change action. The component
 * comes from Slot211RegularSpinAnimationComponent, which passes the same instance to every
 * engine's action.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Slot.Slot119.Animations;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot211.Animations.Actions
{
    internal class Slot211RegularSpinLineAction : Slot119RegularSpinLineAction
    {
        private readonly Slot211MultiplierFeatureComponent _multiplierFeatureComponent;

        public Slot211RegularSpinLineAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            ISpinConfig config,
            string animation,
            List<int> wildIndexes,
            List<int> bonusIndexes,
            List<int> scatterIndexes,
            ISoundPlayerWrapper sound,
            Slot211MultiplierFeatureComponent multiplierFeatureComponent)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation,
                wildIndexes, bonusIndexes, scatterIndexes, sound)
        {
            _multiplierFeatureComponent = multiplierFeatureComponent;
        }

        /// <summary>
        /// SequenceInterval starts the multiplier change only after the blink completes.
        /// isRepeating is forwarded unchanged, so the base decides whether the blink loops.
        /// </summary>
        protected override AbstractIntervalAction AllLineBlinkAction(bool isRepeating = true)
        {
            return new SequenceInterval(
                base.AllLineBlinkAction(isRepeating),
                _multiplierFeatureComponent.GetImmediatelyChangeMultiplierAction()
            );
        }
    }
}
