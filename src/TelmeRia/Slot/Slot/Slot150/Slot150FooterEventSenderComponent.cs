/*
 * Suppresses the footer win message for spins whose visible reels count as a jackpot win under
 * Slot150Helper, and otherwise defers to the base sender.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot118.Footer;
using TelmeRia.Slot.Slot.Slot118;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150FooterEventSenderComponent : Slot118FooterEventSenderComponent
    {
        public Slot150FooterEventSenderComponent(Slot118GameZoneManager gameZoneManager) : base(gameZoneManager)
        {
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // Only the current response is inspected; previous is passed unchanged to the base.
            var iconsCount = Slot150Helper.CalculateIconsCount(current.ViewReels);
            if (Slot150Helper.IsJackpotWin(iconsCount))
                return;

            base.SendWinMessage(current, previous);
        }
    }
}
