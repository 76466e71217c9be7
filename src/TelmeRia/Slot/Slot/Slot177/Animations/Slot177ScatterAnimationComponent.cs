using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot177.Animations
{
    /// <summary>
    /// Scatter spins of slot 177 stop as slot 144's do, with the machine's landing animators.
    /// </summary>
    internal class Slot177ScatterAnimationComponent : Slot144ScatterAnimationComponent
    {
        public Slot177ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }
    }
}
