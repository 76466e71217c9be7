/*
 * Reuses the shared respin event sender, but on leaving the stop state it checks for a
 * respins-start event before a respins-end event.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot197.Respins;

namespace TelmeRia.Slot.Slot.Slot253.SlotSwitcher;

internal class Slot253EventSender : Slot197EventSender
{
    public Slot253EventSender(IActivityReSpinDetector respinDetector) : base(respinDetector)
    {
    }

    protected override void OnStopExited()
    {
        ConditionalSendRespinsStartEvent();
        ConditionalSendRespinsEndEvent();
    }
}
