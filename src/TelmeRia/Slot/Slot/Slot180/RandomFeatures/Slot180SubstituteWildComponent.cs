/*
 * Slot180's substitute-wild random feature, run only through TriggerAsync because the
 * component-level Run is empty. When triggered it runs the inherited substitution. Here that first
 * flies one particle per target icon from the first random-multiplier icon in the spin result,
 * then swaps all target icons in parallel. Finally it writes the substitute icon id into the stop
 * state's response reels at the same positions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.Slot.Slot135.WildAnimations;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot180.RandomFeatures
{
    internal class Slot180SubstituteWildComponent : Slot135SubstituteWildComponent, IRandomFeatureItem
    {
        private const string ParticleName = "particle_random_wild";

        private IList<AbstractNode> _particles;

        public Slot180SubstituteWildComponent(IIconsFinder finder, ISubstituteIconsHolder holder, int surrogateIconid) : base(finder, holder, null, surrogateIconid) { }

        public RandomFeatureType FeatureType => RandomFeatureType.Multiplier;

        public override void Run(Awaiter<bool> awaiter) { }

        public override void Initialize()
        {
            base.Initialize();
            _particles = MachineEnvironment.SlotScene.FindAllById<AbstractNode>(ParticleName);
        }

        public Task TriggerAsync()
        {
            var awaiter = new Awaiter<bool>(false);
            // The reference taken here and released after base.Run keeps the count above zero
            // while base.Run sets up its work; the caller awaits the awaiter's own task.
            awaiter.AddRef();
            base.Run(awaiter);
            awaiter.Release();
            return awaiter.Task;
        }

        protected override void ProcessItems(Awaiter<bool> awaiter, IEnumerable<IconIndex> icons)
        {
            // Materialised because the icons are enumerated twice.
            var iconList = icons.ToList();

            base.ProcessItems(awaiter, iconList);
            foreach (var iconIndex in iconList)
            {
                // Every processed position gets the first substitute id in the response held by
                // the stop state.
                GameStateMachine.Stop.CurrentResponse.ViewReels[iconIndex.Reel][iconIndex.Line] = _substituteIcons.GetSubstituteIconId(0);
            }
        }

        protected override AbstractIntervalAction GetSubstituteActions(IEnumerable<IconIndex> icons)
        {
            var iconList = icons.ToList();
            var flyingActions = GetFlyingActions(iconList);
            var iconActions = iconList.Select(GetSubstituteIconAction).ToList();
            return new SequenceInterval(
                flyingActions,
                new ParallelInterval(iconActions)
            );
        }

        private AbstractIntervalAction GetFlyingActions(IEnumerable<IconIndex> secondaryIcons)
        {
            var reelEngine = MachineEnvironment.ReelEngine;
            // First throws if the spin result holds no random-multiplier icon.
            var sourceIcon = SpinResult.FindIcons(i => Slot180Constants.RandomMultiplierIconIds.ContainsKey(i)).First();
            var entity = reelEngine.GetStopedEntity(sourceIcon.Reel, sourceIcon.Line);
            var sourceIconPosition = reelEngine.GetIconMiddlePosition(entity);
            var secondaryIconPositions = secondaryIcons.Select(i => reelEngine.GetIconMiddlePosition(reelEngine.GetStopedEntity(i.Reel, i.Line))).ToList();

            // One particle per target, each flying for 1000 ms; targets beyond the number of
            // particles found at Initialize get no particle.
            return new ParallelInterval(_particles.Take(secondaryIconPositions.Count).Select((p, idx) => 
                GetSingleParticleAction(p, sourceIconPosition, secondaryIconPositions[idx], 1000)).ToList());
        }

        private AbstractIntervalAction GetSingleParticleAction(AbstractNode particle, Vector2D source, Vector2D target, int duration)
        {
            // The show event is posted while the action is built, not when it starts playing.
            particle.PostStateMachineEvent("show");
            var action = new InterpolateIntervalAction<Vector2D>
            {
                StartValue = source,
                EndValue = target,
                DurationInMilliseconds = duration,
                TimeFunction = f => Cubic.EaseIn(f, 0f, 1f),
                InterpolateFunction = GetInterpolateFuntion
            };
            action.ValueChange += value => { particle.TransformModel.Position = value; };
            action.Done += () => { particle.PostStateMachineEvent("default"); };
            return action;
        }

        private Vector2D GetInterpolateFuntion(Vector2D src, Vector2D dest, float amount)
        {
            // Quadratic Bezier whose control point keeps the source X at the midpoint height; e.g.
            // (0,0) to (100,200) uses control (0,100) and passes (25,100) at amount 0.5.
            return Vector2D.SquaredBezierInterpolation(src, new Vector2D(src.X, (src.Y + dest.Y) / 2f), dest, amount);
        }


        protected override int CorrectIconId(int id)
        {
            // Shifts ids down by 42, e.g. 50 becomes 8.
            return id - 42;
        }
    }
}
