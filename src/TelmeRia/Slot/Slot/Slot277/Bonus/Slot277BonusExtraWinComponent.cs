/*
 * Copies the win type from each BonusExtraWin event onto the current spin response, so code that
 * reads that response afterwards sees the updated win type.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot277.Bonus
{
    public class Slot277BonusExtraWinComponent : ListenerSlotComponent, IListener<SlotEvents.BonusExtraWin>
    {
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;

        public Slot277BonusExtraWinComponent(IResponseProvider<SpinResponse> spinResponseProvider)
        {
            _spinResponseProvider = spinResponseProvider;
        }

        public void Handle(SlotEvents.BonusExtraWin message)
        {
            // This writes through Current, so a current spin response must exist when the event
            // arrives.
            _spinResponseProvider.Current.WinType = message.WinType;
        }
    }
}
