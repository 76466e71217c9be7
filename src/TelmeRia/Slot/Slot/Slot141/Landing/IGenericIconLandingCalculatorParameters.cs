/*
 * Two parallel parameter sets, generic and trigger, each with a minimum icon count, an icon list
 * and an on-reels list.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot141.Landing
{
    public interface IGenericIconLandingCalculatorParameters
    {
        int GenericMinIcons { get; }
        IList<int> GenericIcons { get; }
        IList<int> GenericIconsOnReels { get; }

        int TriggerMinIcons { get; }
        IList<int> TriggerIcons { get; }
        IList<int> TriggerIconsOnReels { get; }
    }
}
