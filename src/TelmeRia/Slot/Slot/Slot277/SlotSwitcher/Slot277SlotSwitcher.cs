/*
 * Registers two activation controllers, one for the regular engine index and one for the
 * free-spins engine index from the switcher config. Each pairs its index with the scene nodes
 * found under a name built from that index, with the reels of the engine at that index, and with
 * the strings "show" and "hide". The base class uses these controllers when a switch between
 * engines is requested.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using Slots.Common.Utils;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot277.SlotSwitcher
{
    public class Slot277SlotSwitcher : MultiModeSlotSwitcherBase
    {
        private readonly Slot277SlotSwitcherConfig _switcherConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IMultiReelEngine _reelEngines;

        public Slot277SlotSwitcher(Slot277SlotSwitcherConfig switcherConfig,
            ISlotSceneProvider slotSceneProvider,
            IMultiReelEngine reelEngines)
        {
            _switcherConfig = switcherConfig;
            _slotSceneProvider = slotSceneProvider;
            _reelEngines = reelEngines;
        }

        public override void Initialize()
        {
            ActivationControllers.Add(new SlotActivationController(_switcherConfig.RegularEngineIndex,
                GetSlotObjects(_switcherConfig.RegularEngineIndex),
                _reelEngines.ReelEngines[_switcherConfig.RegularEngineIndex].GetArray(), "show", "hide"));
            ActivationControllers.Add(new SlotActivationController(_switcherConfig.FreeSpinsEngineIndex,
                GetSlotObjects(_switcherConfig.FreeSpinsEngineIndex),
                _reelEngines.ReelEngines[_switcherConfig.FreeSpinsEngineIndex].GetArray(), "show", "hide"));
        }
        
        /// <summary>
        /// For example, a pattern "Slot_{0}" with index 1 yields "Slot_1". A pattern without a {0}
        /// placeholder is returned unchanged, so both engines would look up the same node.
        /// </summary>
        private AbstractNode[] GetSlotObjects(int engineIndex)
        {
            var slotObjectsName = string.Format(_switcherConfig.SlotObjectNamePattern, engineIndex);
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>(slotObjectsName).GetArray();
        }
    }
}
