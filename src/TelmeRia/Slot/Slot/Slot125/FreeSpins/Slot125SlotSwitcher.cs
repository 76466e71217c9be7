/*
 * Switches the visible reels and the active reel engine between regular spins and free spins. The
 * choice depends on whether a spin response contains any free spins.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot125.FreeSpins
{
    internal class Slot125SlotSwitcher
    {
        private readonly GameComponent _rsSlot;
        private readonly GameComponent _fsReels;
        private readonly MultiReelEngines _multiReelEngines;

        public const string FIRST_SLOT_NAME = "slot_0";
        public const string FREE_SPINS_REELS_NAME = "free_spins_reels";

        public Slot125SlotSwitcher(GameComponent scene, MultiReelEngines multiReelEngines)
        {
            // Both scene elements are looked up by id once, at construction, and reused on every
            // switch.
            _rsSlot = scene.FindById(FIRST_SLOT_NAME);
            _fsReels = scene.FindById(FREE_SPINS_REELS_NAME);
            _multiReelEngines = multiReelEngines;
        }

        public void SwitchEngines(SpinResponse response)
        {
            // With no free spins, both elements return to "default". Any free-spin entry instead
            // hides the regular slot and shows the free-spins reels with "show1".
            if (response.FreeSpins.Count == 0)
            {
                _rsSlot.PostStateMachineEvent("default");
                _fsReels.PostStateMachineEvent("default");
            }
            else
            {
                _rsSlot.PostStateMachineEvent("hide");
                _fsReels.PostStateMachineEvent("show1");
            }

            EnableFreeSpinEngines(response.FreeSpins.Count > 0);
        }

        private void EnableFreeSpinEngines(bool enabled)
        {
            // Engine 0 and engine 1 are set to opposite states, so exactly one of them is active.
            // The list must hold at least two engines.
            _multiReelEngines.ReelEngines[0].Active = !enabled;
            _multiReelEngines.ReelEngines[1].Active = enabled;
        }
    }
}
