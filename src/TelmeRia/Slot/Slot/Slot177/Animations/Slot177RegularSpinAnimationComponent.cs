using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot177.Animations
{
    /// <summary>
    /// Regular spins of slot 177 stop as slot 144's do: the landing animators (scatter, wheel and rapid fire
    /// icons) get the stop response first and each reel waits for its longest landing.
    /// </summary>
    internal class Slot177RegularSpinAnimationComponent : Slot144RegularSpinAnimationComponent
    {
        public Slot177RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }
    }
}
