/*
 * Replaces only the anticipated-spin stop plan of the base builder with the TexasOil version. The
 * constructor passes every dependency unchanged to the base class.
 */
using System.Collections.Generic;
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

namespace TelmeRia.Slot.Slot.Slot105
{
    class TexasOilActionPlanBuilder : BaseActionPlanBuilder
    {
        public TexasOilActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// Reuses the base builder's anticipator activator list, so the anticipation animations
        /// started and stopped during the stop sequence are the ones the base class was given.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            // The start-spin sound fades only after the whole per-reel stop sequence has finished,
            // so the spin loop keeps playing until the last reel has settled.
            return new SequenceInterval(new List<AbstractIntervalAction>
            {
                TexasOilActionPlans.AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()),
            });
        }
    }
}
