/*
 * Updates win figures when a bonus ends. During free spins, it writes the comma-formatted
 * free-spins amount into the footer's total-win text. Otherwise it overwrites the current
 * response's WinAmount with the bonus win from the message.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot281.Bonus
{
    public class Slot281ProgressBonusEndedComponent : ListenerSlotComponent, IListener<SlotEvents.BonusEnded>  
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly IFooterWithTotalWin _footer;

        public Slot281ProgressBonusEndedComponent(IResponseProvider<SpinResponse> response, IFooterWithTotalWin footer)
        {
            _response = response;
            _footer = footer;
        }

        public void Handle(SlotEvents.BonusEnded message)
        {
            // When the response reports any free spins, only the footer display changes and the
            // response is left untouched.
            if (_response.Current.TotalFreeSpins > 0)
            {
                _footer.TotalWinText.GetFormattedTextLine().Text = _response.Current.FreeSpinsAmount.ToCommaSeparatedString();
            }
            else
            {
                // Changes the shared current response itself, so any later reader of WinAmount
                // sees the bonus win instead of the spin's original value.
                _response.Current.WinAmount = message.WinAmount;
            }
        }
    }
}
