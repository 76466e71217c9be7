/*
 * Builds this slot's spin action plans. The start plan stops anticipator animations, clears win
 * lines, starts the looping start-spin sound and then spins the reels up. The stop plan is chosen
 * by the spin config's anticipation flag. Both stop plans run a reel stop from
 * Slot67ActionPlans.Spin and then fade out the same start-spin sound, which is what ends the loop
 * started here. Both stop plans also pass the first entry of the anticipation config's icon list,
 * so that list needs at least one element.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using Line = TelmeRia.Core.BaseGame.ActionPlans.Line;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot67
{
    public class Slot67ActionPlanBuilder : BaseActionPlanBuilder
    {
        public Slot67ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
        }

        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // The speed vector has a zero X component, so the reels are driven only along Y at
            // SpinSpeed.
            return new SequenceInterval(
                    BuildStopAnticipatorAnimations(anticipatorConfig), Line.ClearLines(lineRenderer),
                    Sounds.PlayLooping(sounds.GetStartSpinSound()),
                    Slot67ActionPlans.Spin.SpinStart(Engine, config.SpinStartDelay, new Vector2D(0, config.SpinSpeed), config.AccelerationDuration, config.SymbolReels));
        }

        public override AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Only the UseAnticipation flag picks the branch; the view reels and the anticipation
            // config go to both stop plans.
            if (!spinConfig.UseAnticipation)
            {
                return BuildStopRegularSpinPlan(viewReels, spinConfig, anticipationConfig, sounds);
            }
            return BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
        }

        /// <summary>
        /// Parameter order differs from BuildStopAnticipatedSpinPlan: here the spin config comes
        /// second and the anticipation config third.
        /// </summary>
        private AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipationConfig, IReelSoundModel sounds)
        {
            return new SequenceInterval(new List<AbstractIntervalAction>{
                Slot67ActionPlans.Spin.RegularSpinStop(Engine, config.SpinStopDelay, config.SymbolReels, viewReels, anticipationConfig, sounds, anticipationConfig.AnticipationIcons[0]),
                Sounds.FadeStop(sounds.GetStartSpinSound())
            });
        }
        
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new SequenceInterval(new List<AbstractIntervalAction>{
                Slot67ActionPlans.Spin.AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds, config.AnticipationIcons[0]),
                Sounds.FadeStop(sounds.GetStartSpinSound())
            });
        }
    }
}
