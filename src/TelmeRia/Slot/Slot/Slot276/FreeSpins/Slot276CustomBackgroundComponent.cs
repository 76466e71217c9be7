/*
 * Reel background component that lets the free-spin background be shown only when the
 * IsFreeSpinsStart condition holds at the moment ShowFreeSpinBackground is called. Otherwise the
 * base call is skipped and the background stays as it is.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

internal class Slot276CustomBackgroundComponent : CustomBackgroundComponent
{
    private readonly ICondition _isFreeSpinsStart;

    public Slot276CustomBackgroundComponent(IConditionProvider conditionProvider) 
        : base("reel_bg_0", "default", "fs", "respin")
    {
        _isFreeSpinsStart = conditionProvider.GetCondition<ICondition>("IsFreeSpinsStart");
    }

    protected override void ShowFreeSpinBackground()
    {
        if(_isFreeSpinsStart.IsSatisfied())
            base.ShowFreeSpinBackground();
    }
}
