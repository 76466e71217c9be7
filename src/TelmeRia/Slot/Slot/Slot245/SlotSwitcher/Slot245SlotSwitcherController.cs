/*
 * Switches the scene between the regular and respin slot modes. On the first switch call a
 * Slot253SlotSwitcher is built and initialized, with one activation entry per mode. Each entry
 * holds that mode's engines, chosen by the config's engine indexes, the array from the mode's
 * slot_<id> scene node, and the "show" and "default" names. Later calls reuse the same switcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.MultiEngine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot245.SlotSwitcher
{
    public class Slot245SlotSwitcherController : ISlotSwitcherController
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly ISlotSwitchEngineConfig _switchConfig;
        private readonly IMultiReelEngine _reelEngine;
        /// <summary>
        /// The scene lookups and Initialize run once, on the first switch call, not in the
        /// constructor.
        /// </summary>
        private readonly Lazy<Slot253SlotSwitcher> _switcher;

        public Slot245SlotSwitcherController(ISlotSceneProvider sceneProvider, ISlotSwitchEngineConfig switchConfig, IMultiReelEngine reelEngine)
        {
            _sceneProvider = sceneProvider;
            _switchConfig = switchConfig;
            _reelEngine = reelEngine;
            _switcher = new Lazy<Slot253SlotSwitcher>(CreateSwitcher);
        }

        private Slot253SlotSwitcher CreateSwitcher()
        {
            ReadOnlyCollection<TelmeRia.Core.ReelEngine> engines = _reelEngine.ReelEngines;
            // Config engine indexes are mapped to engine objects; an index outside the engine list
            // throws here when the switcher is first built.
            var regularInfo = new SlotActivationInfo(_switchConfig.RegularSlotMode,
                _switchConfig.GetModeEngineIndexes(_switchConfig.RegularSlotMode).Select(i => engines[i]).ToList(),
                GetSlotModeObject(_switchConfig.RegularSlotMode).GetArray(), "show", "default");

            var respinInfo = new SlotActivationInfo(_switchConfig.RespinSlotMode,
                _switchConfig.GetModeEngineIndexes(_switchConfig.RespinSlotMode).Select(i => engines[i]).ToList(),
                GetSlotModeObject(_switchConfig.RespinSlotMode).GetArray(), "show", "default");

            var switcher = new Slot253SlotSwitcher(new[] { regularInfo, respinInfo });
            switcher.Initialize();

            return switcher;
        }

        private Monosyne.Scene.V3.AbstractNode GetSlotModeObject(int modeId)
        {
            // The node id is built from the mode number, e.g. mode 2 looks up slot_2.
            return _sceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>("slot_" + modeId);
        }

        public void SwitchToRegular()
        {
            _switcher.Value.Switch(_switchConfig.RegularSlotMode);
        }

        public void SwitchToFreeSpins()
        {
        }

        public void SwitchToReSpins()
        {
            _switcher.Value.Switch(_switchConfig.RespinSlotMode);
        }
    }
}
