/*
 * Replaces the regular win-line sequence so that a big stacked icon, when one is loaded, plays
 * before the lines blink. The returned list has three steps: start the wild animations together,
 * then run the line animation and the line sound in two parallel branches, then stop the wild
 * animations together. Each branch first waits for the big icon's play length, so the line
 * graphics and the line sound begin at the same offset.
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
using Monosyne.Actions.Interval;
using ReelsEngine;
using Line = TelmeRia.Core.BaseGame.ActionPlans.Line;

namespace TelmeRia.Slot.Slot.Slot73
{
    internal class Slot73ActionPlanBuilder : BaseActionPlanBuilder
    {
        private readonly Slot73BigIconsComponent _bigIconComponent;

        public Slot73ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, 
            string animationName, IList<IReelAnimationActivator> anticipatorActivator, 
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, 
            List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, Slot73BigIconsComponent bigIconComponent) 
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
            wildIcons, wildEnumerator)
        {
            _bigIconComponent = bigIconComponent;
        }

        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(
            List<List<int>> viewReels, List<AbstractIntervalAction> startWilds,
            List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config,
            IReelSoundModel sounds, int blinkIterations)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            actions.Add(new ParallelInterval(startWilds));
            // The big-icon actions are chosen when this method runs, and with no big icon loaded
            // at that moment each is zero-length, so the lines start at once. The animation branch
            // takes its iteration count from config, while the sound branch takes it from the
            // blinkIterations argument.
            actions.Add(new ParallelInterval(new RepeatInterval(
                new SequenceInterval(_bigIconComponent.RunRegularAnimation(),
                    Line.StartLineAnimations(
                        Engine, lineRenderer, data, animationName, config.BlinkDuration,
                        config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)
                    ), 0),
                    new SequenceInterval(_bigIconComponent.BigIconAnimationDuration(), Sounds.StartLineSound(
                    Engine, data, animationName, config.BlinkDuration, blinkIterations,
                    sounds, WildIcons, WildEnumerator, viewReels, wildActivator))));
                    
            actions.Add(new ParallelInterval(
                stopWilds));

            return actions;
        }
    }
}
