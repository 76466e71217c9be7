/*
 * Sets the footer total win from the current response and reports the same amount to the balance
 * through an event.
 */
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Slot.Slot253.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    internal class Slot269WinUpdater : ISlot253WinUpdater
    {
        private readonly IEventPublisher _publisher;
        private readonly ITotalWinController _footer;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot269WinUpdater(
            ITotalWinController footer,
            IEventPublisher publisher,
            IResponseProvider<SpinResponse> response)
        {
            _footer = footer;
            _response = response;
            _publisher = publisher;
        }

        public void UpdateWin()
        {
            var amount = GetCurrentWinAmount();
            
            _footer.SetTotalWin(amount);
            // The amount shown in the footer is the one published in the UpdateUserBalance
            // message.
            _publisher.SendMessage(new UpdateUserBalance(amount, 0));
        }

        /// <summary>
        /// Only the footer is cleared. No balance message is sent.
        /// </summary>
        public void ResetWin()
        {
            _footer.SetTotalWin(0);
        }

        private long GetCurrentWinAmount()
        {
            // During free spins, the free spins amount replaces the spin's win amount.
            if (_response.Current.TotalFreeSpins > 0)
            {
                return (long)_response.Current.FreeSpinsAmount;
            }

            return _response.Current.WinAmount;
        }
    }
}
