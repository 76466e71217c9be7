/*
 * Limits the inherited scatter line animation to the spin where free spins begin. Every other spin
 * gets a zero-length empty action, so no scatter line animation plays there.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot249
{
    internal class Slot249ScatterAnimationComponent : Slot125ScatterAnimationComponent
    {
        public Slot249ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators) :
            base(landingAnimators)
        {
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            if (!response.FreeSpins.IsBegin)
                return new EmptyIntervalAction(0);

            return base.BuildScatterLineAnimation(response);
        }
    }
}
