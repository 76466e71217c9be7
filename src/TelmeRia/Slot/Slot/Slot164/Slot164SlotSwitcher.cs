/*
 * Switches the scene and the active reel engines between the base game and free spins for each
 * spin response. The constructor looks up the regular slot, free-spins slot and logo nodes in the
 * scene. SwitchEngines treats any response with free spins as free-spin mode. In that mode it
 * hides the regular slot, posts the free-spins state chosen by the first active game zone, and
 * activates only that zone's engine block. Otherwise it shows the regular slot and activates
 * engine 0 alone.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot164
{
    internal class Slot164SlotSwitcher
    {
        private const string RegularSlotName = "slot_0";
        private const string FreeSpinsSlotName = "fs";
        private const string LogoId = "logo";

        private const int TwoReels = 2;
        private const int ThreeReels = 3;
        private const int FourReels = 4;

        private readonly MultiReelEngines _multiReelEngines;

        private ControlNode _regularSpinsSceneItem;
        private ControlNode _freeSpinsSceneItem;
        private ControlNode _slotLogo;

        /// <summary>
        /// Each value is (first engine index, engine count): zone 2 uses engines 1 to 2, zone 3
        /// uses 3 to 5 and zone 4 uses 6 to 9.
        /// </summary>
        private readonly Dictionary<int, System.Tuple<int, int>> _freeSpinsEngineModel = new Dictionary<int, System.Tuple<int, int>> //  key - activeGameZone used reels count, value - intervals
        {
            {TwoReels, new System.Tuple<int, int>(1, TwoReels)},
            {ThreeReels, new System.Tuple<int, int>(TwoReels + 1, ThreeReels)},
            {FourReels, new System.Tuple<int, int>(TwoReels + ThreeReels + 1, FourReels)}
        };

        private readonly Dictionary<int, string> _reelsStates = new Dictionary<int, string> // key - activeGameZone used reels count, value - free spin state id
        {
            {TwoReels, "show_0"},
            {ThreeReels, "show_1"},
            {FourReels, "show_2"}
        };

        protected internal Slot164SlotSwitcher(GameComponent scene, MultiReelEngines multiReelEngines)
        {
            _multiReelEngines = multiReelEngines;

            InitializeInternal(scene);
        }

        private void InitializeInternal(GameComponent scene)
        {
            _regularSpinsSceneItem = scene.FindById<ControlNode>(RegularSlotName);
            _freeSpinsSceneItem = scene.FindById<ControlNode>(FreeSpinsSlotName);
            _slotLogo = scene.FindById<ControlNode>(LogoId);
        }

        private string GetFreeSpinsStateId(SpinResponse response)
        {
            // First() throws on an empty ActiveGameZones. A zone other than 2, 3 or 4 yields an
            // empty state id, which is then posted to the free-spins node.
            if (!_reelsStates.TryGetValue(response.ActiveGameZones.First(), out var stateId))
            {
                return string.Empty;
            }

            return stateId;
        }

        private void EnableFreeSpinEngines(bool enabled, int activeGameZone)
        {
            // Engine 0 is active exactly when free spins are not.
            _multiReelEngines.ReelEngines[0].Active = !enabled;

            if (enabled)
            {
                // Unlike GetFreeSpinsStateId, this indexer has no fallback and throws for a zone
                // that is not 2, 3 or 4.
                var intervals = _freeSpinsEngineModel[activeGameZone];
                var from = intervals.Item1;
                // The upper bound is exclusive. Example: zone 3 gives from 3 and to 6, which
                // activates engines 3, 4 and 5.
                var to = intervals.Item1 + intervals.Item2;

                // Every free-spin engine outside the block is switched off, clearing engines left
                // active by an earlier zone.
                for (int index = 1; index < _multiReelEngines.EnginesCount; index++)
                {
                    var enable = index >= from && index < to;
                    _multiReelEngines.ReelEngines[index].Active = enable;
                }

                return;
            }

            for (int index = 1; index < _multiReelEngines.EnginesCount; index++)
            {
                _multiReelEngines.ReelEngines[index].Active = false;
            }
        }

        public void SwitchEngines(SpinResponse response)
        {
            // Any pending free spins in the response select free-spin mode, whether the free spins
            // are starting or already running.
            bool startOrSessionFreeGames = response.FreeSpins.Count > 0;

            if (startOrSessionFreeGames)
            {
                // The logo may be missing, so it is null-checked, while the regular and free-spins
                // nodes are used directly.
                _slotLogo?.PostStateMachineEvent("empty");
                _regularSpinsSceneItem.PostStateMachineEvent("hide");
                _freeSpinsSceneItem.PostStateMachineEvent(GetFreeSpinsStateId(response));
            }
            else
            {
                _slotLogo?.PostStateMachineEvent("default");
                _regularSpinsSceneItem.PostStateMachineEvent("show");
                _freeSpinsSceneItem.PostStateMachineEvent("hide");
            }

            EnableFreeSpinEngines(startOrSessionFreeGames, response.ActiveGameZones.First());
        }
    }
}
