/*
 * Installs the machine's line-win presentation. The component gathers reels, lines, activators and
 * wild settings, then sets a CleopatraActionPlanBuilder as the machine's builder. The builder's
 * override puts wild start, line playback with sound, and wild stop into one list, each step as a
 * ParallelInterval.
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
using TelmeRia.Slot.EnvironmentComponents;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot4
{
    /// <summary>
    /// Changes only how regular line wins are sequenced. Everything else comes from the base
    /// builder.
    /// </summary>
    internal class CleopatraActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Passes every argument to the base constructor unchanged and keeps no state of its own.
        /// </summary>
        public CleopatraActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// Builds three steps in sequence: start wilds, line animation together with sound, then
        /// stop wilds.
        /// </summary>
        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<int>> viewReels,
            List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config,
            IReelSoundModel sounds, int blinkIterations)
        {
            // The list order is the play order, so wilds start before the lines and stop after
            // them.
            List<AbstractIntervalAction> mainActions = new List<AbstractIntervalAction>();

            // Runs all wild start actions at once as a single step.
            mainActions.Add(new ParallelInterval(startWilds));
            // A repeat count of 0 is passed for the line animation. The sound gets the method's
            // blinkIterations, while the animation uses config.BlinkIterations.
            mainActions.Add(new ParallelInterval(new RepeatInterval(Line.StartLineAnimations(Engine, lineRenderer, data,
                    animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), 0),
                    CleopatraActionPlans.StartLineSound(Engine, data, animationName, config.BlinkDuration,
                    blinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));
            // Comes after the line step, so wilds keep animating until line animation and sound
            // finish.
            mainActions.Add(new ParallelInterval(stopWilds));

            // Returns a new list on each call.
            return mainActions;
        }
    }

    /// <summary>
    /// Registers CleopatraActionPlanBuilder as the machine's action plan builder, using the
    /// machine's reels, lines and wild settings.
    /// </summary>
    public class CleopatraActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        public override void ProcessEnvironment()
        {
            // Wild icons and the wild enumerator come from _graphicsSlotParams. All other
            // arguments come from MachineEnvironment.
            var builder = new CleopatraActionPlanBuilder(MachineEnvironment.ReelEngine, MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator);
            // Replaces any builder set earlier. Code that reads AbstractActionPlanBuilder after
            // this call gets the Cleopatra builder.
            MachineEnvironment.AbstractActionPlanBuilder = builder;
        }
    }
}
