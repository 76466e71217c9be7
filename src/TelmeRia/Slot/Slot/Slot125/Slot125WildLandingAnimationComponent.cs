/*
 * Starts a wild-fly animation whenever a configured wild icon lands. The animation begins at the
 * landing engine, reel and row, and it is paused while the game scene is inactive. Initialize
 * builds the fly activator and subscribes to landing and activity events, and Deinitialize stops
 * the activator and detaches from the landing animators.
 */
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.LandingAnimator;
using Slots.Common.Machines;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot125
{
    internal class Slot125WildLandingAnimationComponent : BaseLandingAnimationComponent<BaseLandingAnimator>
    {
        private const string FlyObjectName = "slot/wild_fly.object";

        protected Slot125FlyingObjectActivator FlyingObjectActivator;

        /// <summary>
        /// The component watches a single engine, whose index is wrapped into an array for the base
        /// class.
        /// </summary>
        public Slot125WildLandingAnimationComponent(int engineIndex, bool playLandingAfterStopPressed, params int[] iconsIds)
            : base(engineIndex.GetArray(), playLandingAfterStopPressed, iconsIds)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // The cast requires a multi-engine environment, because the activator needs the reel
            // engines of every engine.
            var wrapper = (MultiEngineMachineEnvironment)MachineEnvironment;
            FlyingObjectActivator = new Slot125FlyingObjectActivator(MachineEnvironment.SlotScene, MachineEnvironment.Game,  MachineEnvironment.ResourceFactory, wrapper.MultiReelEngines.ReelEngines, FlyObjectName);
            _landingAnimators.ForEach(x => x.OnLandingStarted += OnLandingStarted);

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        /// <summary>
        /// The activator is stopped before the landing handlers are removed.
        /// </summary>
        public override void Deinitialize()
        {
            FlyingObjectActivator.Stop();

            _landingAnimators.ForEach(x => x.OnLandingStarted -= OnLandingStarted);
            base.Deinitialize();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            FlyingObjectActivator.Pause(!pulser.Active);
        }

        /// <summary>
        /// The last two StartFlying arguments are passed as null, and iconId is not used.
        /// </summary>
        protected virtual void OnLandingStarted(int engineIndex, int reelIndex, int lineIndex, int iconId)
        {
            FlyingObjectActivator.StartFlying(engineIndex, reelIndex, lineIndex, null, null);
        }
    }
}
