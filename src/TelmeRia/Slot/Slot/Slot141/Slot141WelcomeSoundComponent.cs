/*
 * Plays the base welcome sound on slot start, except when the last spin ended on a scatter of type
 * MINI_GAME; in that case the base call is skipped entirely.
 */
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot141;

internal class Slot141WelcomeSoundComponent : WelcomeSoundComponent
{
    public override void OnSlotStarted()
    {
        var lastSpinResult = _responseWrapper.GameResponse.lastSpinResult;
        // Exclude Scatter popup sound
        if (lastSpinResult.scatter && lastSpinResult.scatterType == "MINI_GAME")
        {
            return;
        }
        base.OnSlotStarted();
    }
}
