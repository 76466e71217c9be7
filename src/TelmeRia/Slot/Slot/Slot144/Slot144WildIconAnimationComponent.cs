/*
 * After a spin, turns landed complex wilds into another icon with a short animation. Run selects
 * reels whose entry holds the landing wild id and whose force-stopped entity at position 0 draws
 * the complex id. It holds the awaiter while the action runs and releases it once when the action
 * finishes. The action plays the anticipation animation on those entities at once, then after the
 * wait (1000 ms by default) redraws them as the empty landing wild id and stops all reel
 * animations. Initialize must run before Run, because it creates the activator.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot144
{
    class Slot144WildIconAnimationComponent : SlotComponent, IRunnerComponent
    {
        private const string LandingIconAnimationId = "anticipation";

        private readonly int _landingWildIconId;
        private readonly int _landingWildComplexIconId;
        private readonly int _emptyLandingWildIconId;
        /// <summary>
        /// Delay in milliseconds before the drawable swap.
        /// </summary>
        private readonly int _waitTransformActionDuration;

        private ActionActivator _iconActiovator;

        public Slot144WildIconAnimationComponent(int landingWildIconId, int landingWildComplexIconId,
                                                 int emptyLandingWildIconId, int waitTransformActionDuration = 1000)
        {
            _landingWildIconId = landingWildIconId;
            _landingWildComplexIconId = landingWildComplexIconId;
            _emptyLandingWildIconId = emptyLandingWildIconId;
            _waitTransformActionDuration = waitTransformActionDuration;
        }

        public override void Initialize()
        {
            base.Initialize();
            _iconActiovator = new ActionActivator(MachineEnvironment.Game.FramePulse);

            MachineEnvironment.SlotScene.ActiveChanged += SlotSceneActiveChanged;
        }

        public override void Deinitialize()
        {
            MachineEnvironment.SlotScene.ActiveChanged -= SlotSceneActiveChanged;
            base.Deinitialize();
        }

        private void SlotSceneActiveChanged(GameComponent obj)
        {
            _iconActiovator.Pause = !MachineEnvironment.SlotScene.Active;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var reelsIds = GetReelsIds();
            // With no matching reel, Run returns before AddRef, so the awaiter is not held.
            if (reelsIds.Count == 0)
                return;

            // Balanced by the single Release in the Done handler below.
            awaiter.AddRef();

            _iconActiovator.Action = GetTransformIconsAction(reelsIds);

            // Subscribes to Done on the action just assigned and before Start, so the release
            // cannot be missed. The handler fires once and then unsubscribes itself.
            EventUtils.SubscribeFireOnceEvent(
                a => _iconActiovator.Action.Done += a,
                a => _iconActiovator.Action.Done -= a,
                () => awaiter.Release());

            _iconActiovator.Start();
        }

        private List<int> GetReelsIds()
        {
            var reelIds = new List<int>();
            var drawableInadex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var viewReels = SpinResult.viewReels;

            // Each index of viewReels[0] is used as a reel id, and position 0 of that reel is read
            // from the engine.
            for (var reelId = 0; reelId < viewReels[0].Count; reelId++)
            {
                if (viewReels[0][reelId] != _landingWildIconId)
                    continue;

                // Both checks must pass: the spin result id and the id the stopped entity actually
                // draws.
                var iconId = MachineEnvironment.ReelEngine.GetForceStopedEntity(reelId, 0).Get<int>(drawableInadex);
                if (iconId != _landingWildComplexIconId)
                    continue;

                reelIds.Add(reelId);
            }

            return reelIds;
        }

        private AbstractIntervalAction GetTransformIconsAction(List<int> reelIds)
        {
            var landingActions = new List<AbstractIntervalAction>();
            var transformActions = new List<AbstractIntervalAction>();
            var drawableIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (var i = 0; i < reelIds.Count; i++)
            {
                var localReelId = reelIds[i];
                // Captured per iteration, so each closure below acts on its own entity.
                var reelEntity = MachineEnvironment.ReelEngine.GetForceStopedEntity(localReelId, 0);

                landingActions.Add(new FuncIntervalAction(
                    () => MachineEnvironment.ReelEngine.StartAnimation(reelEntity, LandingIconAnimationId)));

                transformActions.Add(new FuncIntervalAction(
                    () => reelEntity.Set(drawableIndex, _emptyLandingWildIconId)));
            }

            // Two branches run in parallel. One stops all animations and then starts anticipation
            // on every selected entity; the other waits, swaps all drawables, then stops
            // animations again.
            return new ParallelInterval(
                new SequenceInterval(
                    new FuncIntervalAction(() => MachineEnvironment.ReelEngine.StopAllAnimations()),
                    new ParallelInterval(landingActions)
                ),
                new SequenceInterval(
                    new EmptyIntervalAction(_waitTransformActionDuration),
                    new ParallelInterval(transformActions),
                    new FuncIntervalAction(() => MachineEnvironment.ReelEngine.StopAllAnimations())
                )
            );
        }
    }
}
