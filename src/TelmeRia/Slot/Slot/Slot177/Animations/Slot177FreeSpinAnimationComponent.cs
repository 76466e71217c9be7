using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot177.Animations
{
    /// <summary>
    /// Free spins of slot 177 stop as slot 144's do, with the machine's landing animators.
    /// </summary>
    internal class Slot177FreeSpinAnimationComponent : Slot144FreeSpinAnimationComponent
    {
        public Slot177FreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }
    }
}
