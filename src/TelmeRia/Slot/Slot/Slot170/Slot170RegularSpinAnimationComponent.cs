/*
 * Reuses the Slot137 regular spin animation but leaves the animation engine, index 5, out of the
 * engines that rotate. The filtered collection is built again on every access to
 * RotationReelEngines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170RegularSpinAnimationComponent : Slot137RegularSpinAnimationComponent
    {
        public Slot170RegularSpinAnimationComponent(ISlot137AnimReelEngine animReelEngine, IList<ILandingAnimator> landingAnimators) : base(animReelEngine, landingAnimators)
        {
        }

        protected override ReadOnlyCollection<ReelEngine> RotationReelEngines => new ReadOnlyCollection<ReelEngine>(_reelEngines.Where((t, i) => i != Slot170Constants.AnimEngineIndex).ToList());
    }
}
