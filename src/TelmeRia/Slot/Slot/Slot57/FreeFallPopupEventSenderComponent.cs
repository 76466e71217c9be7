using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// The popup event sender of the free fall machines: the end of free spins shows its popup but
    /// leaves the machine to StartGameRequestorComponent, which the free fall machines register: it asks
    /// the server for the game's state as free spins end and resumes the machine, or restarts it on a
    /// collapse that was left before the free spins.
    /// </summary>
    internal class FreeFallPopupEventSenderComponent : PopupEventSenderComponent
    {
        protected override void OnEndFreeSpinPopup(SpinResponse current, SpinResponse previous)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new End(awaiter, current.FreeSpinsAmount,
                current.TotalFreeSpins, current.freeSpinModeId));
        }
    }
}
