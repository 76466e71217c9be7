/*
 * Builds and drives the switcher for four slot modes: regular, free spins, respins and giant
 * respins. The switcher is created lazily. It looks up one scene node per mode by id, pairs each
 * mode with its reel engines and scene nodes, and initializes a Slot252SlotSwitcher. Each public
 * Switch method then activates one configured mode through that switcher. Scene lookups therefore
 * happen only on the first Switch call, not in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot252.SlotSwitcher
{
    internal class Slot252SlotSwitcherController : ISlot252SlotSwitcherController
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly ISlot252SlotSwitcherConfig _switchConfig;
        private readonly IMultiReelEngine _reelEngine;

        private readonly System.Lazy<ISlotSwitcher> _switcher;

        public Slot252SlotSwitcherController(
            ISlotSceneProvider sceneProvider,
            ISlot252SlotSwitcherConfig switchConfig,
            IMultiReelEngine reelEngine)
        {
            _sceneProvider = sceneProvider;
            _switchConfig = switchConfig;
            _reelEngine = reelEngine;
            // A Lazy with a factory runs CreateSwitcher at most once. Under the default mode, an
            // exception thrown during creation is cached and rethrown on every later access.
            _switcher = new System.Lazy<ISlotSwitcher>(CreateSwitcher);
        }

        private ISlotSwitcher CreateSwitcher()
        {
            // Each node is looked up once and shared across the activation infos below.
            var regularObject = GetSlotModeObject(_switchConfig.RegularSlotMode);
            var freeSpinObject = GetSlotModeObject(_switchConfig.FreeSpinSlotMode);
            var respingObject = GetSlotModeObject(_switchConfig.RespinSlotMode);
            var respinGiantReelObject = GetSlotModeObject(_switchConfig.RespinGiantReelSlotMode);

            // The node lists are assigned per mode here and do not map one-to-one onto the mode
            // ids. Editing them changes which scene objects each mode shows and hides.
            var switchConfigs = new List<SlotActivationInfo>
                                {
                                    GetActivationInfo(_switchConfig.RegularSlotMode, regularObject),
                                    GetActivationInfo(_switchConfig.FreeSpinSlotMode, regularObject, respingObject),
                                    GetActivationInfo(_switchConfig.RespinSlotMode, freeSpinObject),
                                    GetActivationInfo(_switchConfig.RespinGiantReelSlotMode, freeSpinObject, respinGiantReelObject),
                                };

            var switcher = new Slot252SlotSwitcher(switchConfigs);
            switcher.Initialize();

            return switcher;
        }

        private SlotActivationInfo GetActivationInfo(int modeId, params AbstractNode[] objects)
        {
            // Every mode uses the same "show" and "hide" names.
            return new SlotActivationInfo(modeId, GetSlotModeEngines(modeId), GetSlotModeObjects(objects),
                                          "show", "hide");
        }

        private IReadOnlyList<ReelEngine> GetSlotModeEngines(int modeId)
        {
            // Configured engine indexes select engines from the multi-reel engine. ToList
            // evaluates them now, once per mode, when the switcher is created.
            return _switchConfig.GetModeEngineIndexes(modeId).Select(i => _reelEngine.ReelEngines[i]).ToList();
        }

        private AbstractNode GetSlotModeObject(int modeId)
        {
            // Nodes are found by "slot_" plus the mode number. For example, mode 3 looks up
            // "slot_3".
            return _sceneProvider.SlotScene.FindById<AbstractNode>($"slot_{modeId}");
        }

        private IReadOnlyList<AbstractNode> GetSlotModeObjects(params AbstractNode[] objects)
        {
            return new List<AbstractNode>(objects);
        }

        public void SwitchToRegular()
        {
            // The first call to any Switch method builds the switcher through the lazy value.
            _switcher.Value.Switch(_switchConfig.RegularSlotMode);
        }

        public void SwitchToReSpins()
        {
            _switcher.Value.Switch(_switchConfig.RespinSlotMode);
        }

        public void SwitchToGiantReSpins()
        {
            _switcher.Value.Switch(_switchConfig.RespinGiantReelSlotMode);
        }

        public void SwitchToFreeSpins()
        {
            _switcher.Value.Switch(_switchConfig.FreeSpinSlotMode);
        }
    }
}
