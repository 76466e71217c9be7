/*
 * Switches the reel engines to match the response at game start, when free spins start and when
 * they end, using the switcher built by the base component.
 */
using TelmeRia.Core.ReelNetAPI;
using MinigameEngine;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot125.FreeSpins
{
    internal class Slot125FreeSpinsComponent : Slot125BaseFreeSpinsComponent
    {
        protected override void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            base.OnGameStart(current, previous);
            _slotSwitcher.SwitchEngines(current);
        }

        protected override void OnFreeSpinsStart(SpinResponse current)
        {
            base.OnFreeSpinsStart(current);

            _slotSwitcher.SwitchEngines(current);
        }

        protected override void OnFreeSpinsEnd(SpinResponse current)
        {
            base.OnFreeSpinsEnd(current);

            // Reads the Stop state's current response directly, which is the same value the base
            // passes in as current.
            _slotSwitcher.SwitchEngines(GameStateMachine.Stop.CurrentResponse);
        }
    }
}
