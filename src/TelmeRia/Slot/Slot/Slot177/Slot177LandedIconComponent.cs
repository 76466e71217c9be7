using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot177
{
    /// <summary>
    /// The landed-icon animations of slot 177's rapid fire (jackpot) icons: a type of its own so that it is
    /// registered and placed in the component list apart from the scatters' LandedIconComponent.
    /// </summary>
    internal class Slot177LandedIconComponent : LandedIconComponent
    {
        public Slot177LandedIconComponent(IList<int> iconIndexes, string repeatedAnimName, params string[] additionalAnimations)
            : base(iconIndexes, repeatedAnimName, additionalAnimations)
        {
        }
    }
}
