/*
 * Builds this slot's win presentation by overriding the base builder's list of steps. The first
 * step starts the wild animations, the win sound and the win-line animations together. The later
 * steps stop the wilds and then the sound. How the returned steps are run comes from
 * BaseActionPlanBuilder.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101ActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Passes every dependency straight to the base builder; Engine, WildIcons, WildEnumerator,
        /// lineRenderer, animationName and wildActivator used below are the base's members.
        /// </summary>
        public Slot101ActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator)

            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
                featureActivator, wildIcons, wildEnumerator)
        {
        }

        protected override List<AbstractIntervalAction> MakeSequenceActions(
            List<List<int>> viewReels, List<AbstractIntervalAction> startWilds,
            List<AbstractIntervalAction> stopWilds,
            AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            // Steps are returned in the order they are meant to follow each other, so stopping the
            // wilds and the sound always comes after the parallel step that starts them.
            var winActions = new List<AbstractIntervalAction>();

            //start wild animation and play sounds and Lines
            winActions.Add(new ParallelInterval(
                    new ParallelInterval(startWilds),
                    Sounds.Play(sounds.GetWinSound()),
                    Line.StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration, 1,
                        WildIcons, WildEnumerator, viewReels, wildActivator)
                )
            );

            //stop wild animation
            winActions.Add(new ParallelInterval(stopWilds));
            // The win sound started in the first step is stopped last, after the wild stop step.
            winActions.Add(Sounds.Stop(sounds.GetWinSound()));
            return winActions;
        }
    }
}
