/*
 * Spin-stop footer that keeps the displayed win in place while free spins are starting or running.
 * It takes that state from a named condition instead of from the caller.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot276.Footer;

internal class Slot276Footer : SpinStopFooter
{
    private readonly ICondition _isInFreeSpinsStartOrFreeSpins;

    public Slot276Footer(bool autoSpinEnabled, IEventAggregator eventAggregator, IConditionProvider conditionProvider) : 
        base(autoSpinEnabled, eventAggregator)
    {
        _isInFreeSpinsStartOrFreeSpins = conditionProvider.GetCondition<ICondition>("IsFreeSpinsStartOrFreeSpins");
    }

    public override void ResetWin()
    {
        if(!_isInFreeSpin)
            base.ResetWin();
    }

    /// <summary>
    /// The enable argument is ignored: the inherited flag is recomputed from the condition on every
    /// call, and ResetWin checks that flag.
    /// </summary>
    public override void SetFreeSpinMode(bool enable) => _isInFreeSpin = _isInFreeSpinsStartOrFreeSpins.IsSatisfied();
}
