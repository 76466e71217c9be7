/*
 * Takes a list of sticked icons and produces multiplier, icon fly and force-finish animations,
 * with a Clear operation to reset it.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Multiplier
{
    internal interface ISlot262RespinMultiplierAnimator
    {
        void AddIcons(List<Slot262StickedIcon> icons);
        
        AbstractIntervalAction GetMultiplierAnimation();
        
        AbstractIntervalAction GetIconFlyAnimation();
        
        AbstractIntervalAction GetForceFinishMultiplierAnimation();

        void Clear();
    }
}
