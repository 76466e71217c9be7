/*
 * Flips the reel engine between free-spins and regular mode through the injected slot switcher as
 * free spins begin and end; each method switches synchronously, ignores its cancellation token and
 * returns an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.Slot.Slot286.FreeSpins
{
    /// <summary>
    /// Switches the reel engine mode on entry to and exit from free spins.
    /// </summary>
    public class Slot286FreeSpinsController
    {
        private readonly ISlotSwitcherController _slotSwitcherController;

        public Slot286FreeSpinsController(ISlotSwitcherController slotSwitcherController)
        {
            _slotSwitcherController = slotSwitcherController;
        }

        public Task BeginFreeSpinsAsync(CancellationToken token)
        {
            _slotSwitcherController.SwitchToFreeSpins();
            return Task.CompletedTask;
        }

        public Task EndFreeSpinsAsync(CancellationToken token)
        {
            // No state is tracked here, so this switches to regular mode even if
            // BeginFreeSpinsAsync never ran.
            _slotSwitcherController.SwitchToRegular();
            return Task.CompletedTask;
        }
    }
}
