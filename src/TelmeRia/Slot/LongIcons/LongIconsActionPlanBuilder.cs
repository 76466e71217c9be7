/*
 * Builds the win sequence for regular lines using animations that account for long icons. It keeps
 * the long icon descriptors and a list of their icon indexes, both passed to the line animation.
 * The sequence has three parallel steps run in order: start the wilds, then play the line
 * animation alongside the line sound, then stop the wilds.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.LongIcons
{
    public class LongIconsActionPlanBuilder : BaseActionPlanBuilder
    {
        protected readonly List<IconDescr> _longsIcons;
        /// <summary>
        /// Precomputed once from the descriptors so the animation can test whether a drawn icon is
        /// a long one.
        /// </summary>
        protected readonly List<int> _longsIconsIndexes;

        public LongIconsActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator,
            List<IconDescr> longsIcons) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
            _longsIcons = longsIcons;
            // longsIcons must be non-null; it is read here and kept for the animation calls.
            _longsIconsIndexes = longsIcons.Select(icon => icon.IconIndex).ToList();
        }

        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(
            List<List<int>> viewReels,
            List<AbstractIntervalAction> startWilds,
            List<AbstractIntervalAction> stopWilds,
            AnimationLinesData data,
            ISpinConfig config,
            IReelSoundModel sounds,
            int blinkIterations
        )
        {
            // The step order matters: wild start actions finish before lines play, and stop
            // actions run only after both animation and sound end.
            var earnActions = new List<AbstractIntervalAction>();

            earnActions.Add(new ParallelInterval(startWilds));
            // The line animation takes config.BlinkIterations, while the sound takes the
            // blinkIterations argument.
            earnActions.Add(
                new ParallelInterval(
                    /* Draw line animation */
                    new RepeatInterval(
                        LongIconsLineAnimations.StartLineAnimations(
                            Engine,
                            lineRenderer,
                            data,
                            animationName,
                            config.BlinkDuration,
                            config.BlinkIterations,
                            WildIcons,
                            viewReels,
                            wildActivator,
                            _longsIconsIndexes,
                            _longsIcons
                        ),
                        0
                    ),
                    /* sounds */
                    ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
                )
            );

            // Runs after the animation and sound step has finished.
            earnActions.Add(
                new ParallelInterval(stopWilds)
            );

            return earnActions;
        }
    }
}
