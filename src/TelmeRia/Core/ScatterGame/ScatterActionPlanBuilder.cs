/*
 * Extends the base action plan builder so that a scatter win's line animation is followed by the
 * animations that stop the anticipators; all other plan building is inherited unchanged.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using ReelsEngine;
using TelmeRia.Core.Icons;

namespace TelmeRia.Core.ScatterGame
{
    public class ScatterActionPlanBuilder : BaseActionPlanBuilder
    {
        public ScatterActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, 
                                        string animationName, IList<IReelAnimationActivator> anticipatorActivator,
                                        IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
                                        List<IconDescr> wildIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels,
                                                                       ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            // The base animation runs first; the stop-anticipator animations, built from the same
            // anticipation config, start only after it finishes inside the SequenceInterval.
            var anim = base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
            return new SequenceInterval(anim, BuildStopAnticipatorAnimations(anticipatorConfig));
        }
    }
}
