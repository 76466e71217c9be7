/*
 * Switches the scene between the base-game and free-spin layouts and sets the top-slot darkening
 * for the active zone. SwitchEngines posts state-machine events to the base slot, free-spin reels,
 * darkening and jackpot nodes, and toggles which reel engines run. SwitchDarkening picks the
 * darkening level from the first active zone.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119SlotSwitcher {
        public Slot119SlotSwitcher(GameComponent scene, MultiReelEngines multiReelEngines, Slot119ProgressiveStateHelper stateHelper) {
            StateHelper = stateHelper;
            _multiReelEngines = multiReelEngines;
            _jackpot = scene.FindById<ControlNode>("jackpot");
            _rsSlot = scene.FindById<ControlNode>("slot_0");
            _fsReels = scene.FindById<ControlNode>("free_spins_reels");
            FsDarkening = scene.FindById<ControlNode>("dimmed_top_slot");
        }
        
        public void SwitchEngines(SpinResponse response) {
            // Outside free spins every node returns to "default". Inside free spins the darkening
            // is left to SwitchDarkening, which callers run next.
            if (response.FreeSpins.Count == 0) {
                _rsSlot.PostStateMachineEvent("default");
                _fsReels.PostStateMachineEvent("default");
                FsDarkening.PostStateMachineEvent("default");
                _jackpot.PostStateMachineEvent("default");
            } else {
                _rsSlot.PostStateMachineEvent("hide");
                _fsReels.PostStateMachineEvent("show2");
                _jackpot.PostStateMachineEvent("dimmed");
            }

            EnableFreeSpinEngines(response.FreeSpins.Count > 0);
        }

        /// <summary>
        /// Zones 0 and 1 show the first darkening, zone 2 shows the second and any higher zone
        /// removes it. Nothing changes outside free spins or when there are no zones.
        /// </summary>
        public virtual void SwitchDarkening(SpinResponse current) {
            if (current == null || current.FreeSpins.Count == 0 || current.ActiveGameZones == null || current.ActiveGameZones.Count == 0) {
                return;
            }

            int activeZone = current.ActiveGameZones[0];
            if (activeZone == 0 || activeZone == 1) {
                FsDarkening.PostStateMachineEvent("show_1");
            } else if (activeZone == 2) {
                FsDarkening.PostStateMachineEvent("show_2");
            } else {
                FsDarkening.PostStateMachineEvent("default");
            }
        }

        public virtual void OnEndOfProgressReached() {
            FsDarkening.PostStateMachineEvent("default");
        }

        /// <summary>
        /// Engine 0 runs only outside free spins and every engine from 1 up runs only inside, so
        /// the two sets never run together.
        /// </summary>
        private void EnableFreeSpinEngines(bool enabled) {
            _multiReelEngines.ReelEngines[0].Active = !enabled;
            
            for (var i = 1; i < _multiReelEngines.EnginesCount; i++) {
                _multiReelEngines.ReelEngines[i].Active = enabled;
            }
        }

        protected readonly Slot119ProgressiveStateHelper StateHelper;
        private readonly MultiReelEngines _multiReelEngines;
        private readonly ControlNode _rsSlot;
        private readonly ControlNode _fsReels;
        private readonly ControlNode _jackpot;
        protected readonly ControlNode FsDarkening;
    }
}
