using System.Collections.Generic;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The landed-icon animations of a multi-engine slot: the icons get them in the icon model of
    /// every engine, not only in the main one.
    /// </summary>
    internal class MultiEngineLandedIconComponent : LandedIconComponent
    {
        public MultiEngineLandedIconComponent(IList<int> iconIndexes, string repeatedAnimName, params string[] additionalAnimations)
            : base(iconIndexes, repeatedAnimName, additionalAnimations)
        {
        }

        public override void Initialize()
        {
            foreach (var iconModel in ((MultiEngineMachineEnvironment)MachineEnvironment).MultiIconModels)
            {
                foreach (var iconIndex in _iconIndexes)
                {
                    ProcessIcon(iconIndex, iconModel);
                }
            }
        }
    }
}
