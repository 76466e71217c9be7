/*
 * Registers two activation controllers, one for the regular engine and one for the respins engine.
 * Each controller gets its engine index, the scene nodes found for that engine and that engine's
 * reels, so the base switcher can toggle between the two modes.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot278.SlotSwitcher
{
    public class Slot278SlotSwitcher : MultiModeSlotSwitcherBase
    {
        private readonly Slot278SlotSwitcherConfig _switcherConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IMultiReelEngine _reelEngines;

        public Slot278SlotSwitcher(
            Slot278SlotSwitcherConfig switcherConfig,
            ISlotSceneProvider slotSceneProvider, 
            IMultiReelEngine reelEngines)
        {
            _switcherConfig = switcherConfig;
            _slotSceneProvider = slotSceneProvider;
            _reelEngines = reelEngines;
        }

        /// <summary>
        /// Each call adds both controllers again, so calling it twice leaves duplicate entries.
        /// Both use the same two string arguments, "show" and "default".
        /// </summary>
        public override void Initialize()
        {
            // Regular
            ActivationControllers.Add(new SlotActivationController(_switcherConfig.RegularEngineIndex,
                GetSlotObjects(_switcherConfig.RegularEngineIndex),
                _reelEngines.ReelEngines[_switcherConfig.RegularEngineIndex].GetArray(),
                "show", "default"));
            // ReSpins
            ActivationControllers.Add(new SlotActivationController(_switcherConfig.ReSpinsEngineIndex,
                GetSlotObjects(_switcherConfig.ReSpinsEngineIndex),
                _reelEngines.ReelEngines[_switcherConfig.ReSpinsEngineIndex].GetArray(),
                "show", "default"));
        }

        private AbstractNode[] GetSlotObjects(int engineIndex)
        {
            // The engine index fills the pattern; for a pattern such as "slot_{0}" and index 1 the
            // node id is "slot_1", and FindById must find a node with that id.
            var slotObjectName = string.Format(_switcherConfig.SlotObjectNamePattern, engineIndex);
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>(slotObjectName).GetArray();
        }
    }
}
