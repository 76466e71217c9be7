/*
 * Landing-animation component for one reel engine that rebroadcasts each landing start as a
 * Slot179Events.LandingStarted message, which the progressive component uses to start per-icon
 * animations. Handlers are attached to every landing animator in Initialize and removed in
 * Deinitialize.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events;
using Monosyne.Events.Attributes;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot179.Progressive
{
    internal class Slot179ProgressiveLandingAnimationComponent : BaseLandingAnimationComponent<BaseLandingAnimator>
    {
        public Slot179ProgressiveLandingAnimationComponent(int engineIndex, bool playLandingAfterStopPressed, params int[] iconsIds) 
            : base (TypeExtensions.GetArray(engineIndex), playLandingAfterStopPressed, iconsIds)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _landingAnimators.ForEach(x => { x.OnLandingStarted += OnLandingStarted; });
        }

        public override void Deinitialize()
        {
            _landingAnimators.ForEach(x => { x.OnLandingStarted -= OnLandingStarted; });
            base.Deinitialize();
        }

        private void OnLandingStarted(int engineIndex, int reelIndex, int lineIndex, int iconId)
        {
            // The IconIndex carries reel, line and icon id; the engine index from the callback is
            // not forwarded.
            MachineEnvironment.EventAggregator.SendMessage(new Slot179Events.LandingStarted(new IconIndex(reelIndex, lineIndex, iconId, true)));
        }
    }
}
