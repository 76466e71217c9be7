/*
 * Pushes the current response's win to the footer through ITotalWinController. Outside free spins
 * it also publishes a user-balance update with the same amount. Free spins are active when
 * TotalFreeSpins on the current response is above zero. Then the shown value is FreeSpinsAmount
 * instead of WinAmount, and no balance message is sent.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot253.Footer
{
    public class Slot253WinUpdater : ISlot253WinUpdater
    {
        private readonly ITotalWinController _footer;
        private readonly IEventPublisher _publisher;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private bool IsOnFreeSpins => _responseProvider.Current.TotalFreeSpins > 0;

        public Slot253WinUpdater(ITotalWinController footer, IEventPublisher publisher, IResponseProvider<SpinResponse> responseProvider)
        {
            _footer = footer;
            _publisher = publisher;
            _responseProvider = responseProvider;
        }

        public void UpdateWin()
        {
            var value = GetCurrentWinAmount();
            _footer.SetTotalWin(value);
            if (!IsOnFreeSpins)
            {
                _publisher.SendMessage<SlotEvents.UpdateUserBalance>(new SlotEvents.UpdateUserBalance(value, 0));
            }
        }

        public void ResetWin()
        {
            // Inside free spins the footer keeps its running total rather than dropping to zero
            // between spins.
            if (!IsOnFreeSpins)
            {
                _footer.SetTotalWin(0);
            }
        }

        private long GetCurrentWinAmount()
        {
            if (!IsOnFreeSpins)
            {
                return _responseProvider.Current.WinAmount;
            }
            // The cast to long drops any fractional part of FreeSpinsAmount.
            return (long)_responseProvider.Current.FreeSpinsAmount;
        }
    }
}
