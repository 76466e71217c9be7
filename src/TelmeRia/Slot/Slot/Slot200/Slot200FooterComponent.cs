/*
 * Keeps the footer from entering its idle state while the Monopoly game runs, and sends it back to
 * idle spin when that game ends.
 */
using TelmeRia.Slot.Slot.Slot200.Monopoly;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot200
{
    internal class Slot200FooterComponent :  FooterWithTotalWinComponent, IListener<MonopolyStartEvent>, IListener<MonopolyEndEvent>
    {
        public void Handle(MonopolyStartEvent message)
        {
            SkipIdle = true;
        }

        public void Handle(MonopolyEndEvent message)
        {
            _footer.ToIdleSpin();
            SkipIdle = false;
        }
    }
}
