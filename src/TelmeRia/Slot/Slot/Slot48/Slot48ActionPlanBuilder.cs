/*
 * Supplies the reel stop animations for slot 48 and reuses the scatter-aware base builder for
 * everything else. Both overrides hand the engine, view reels, configs and sounds to the shared
 * ActionPlans.Spin factories. This class only picks which factory builds a regular stop and which
 * builds an anticipated one.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ScatterGame;
using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot48
{
    internal class Slot48ActionPlanBuilder : ScatterActionPlanBuilder
    {
        public Slot48ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            string animationName, IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivator,
            TelmeRia.Core.AnimationActivators.IReelAnimationActivator wildActivator,
            TelmeRia.Core.AnimationActivators.IReelAnimationActivator featureActivator,
            List<ReelsEngine.IconDescr> wildIcons, TelmeRia.Core.Icons.IWildEnumerator wildEnumerator) :
            base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {

        }

        /// <summary>
        /// Of the spin config, only SpinStopDelay reaches the regular stop plan.
        /// </summary>
        public override Monosyne.Actions.Interval.AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return ActionPlans.Spin.RegularSpinStop(Engine, config.SpinStopDelay, viewReels, sounds);
        }

        public override Monosyne.Actions.Interval.AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Passes the inherited anticipatorActivator list along with both configs, so the
            // anticipated stop gets the anticipation settings and the spin settings.
            return ActionPlans.Spin.AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds);
        }

    }
}
