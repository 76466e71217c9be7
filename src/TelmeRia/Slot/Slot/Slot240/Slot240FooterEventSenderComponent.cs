/*
 * Suppresses the normal footer win message on spins that show three or more rapid icons.
 */
using System.Linq;
using TelmeRia.Core.Awaiting;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot240;

internal class Slot240FooterEventSenderComponent : FooterEventSenderComponent
{
    protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
    {
        // Flattens every reel of the visible grid and counts the rapid icons. With 2 the base
        // message goes out; with 3 or more nothing is sent from here.
        var rapidAmount = current.ViewReels.SelectMany(x => x).Count(x => x == Slot240Constants.RapidIconId);
        if (rapidAmount < 3)
            base.SendWinMessage(current, previous);
    }
}
