/*
 * Registers one activation controller per reel engine for this multi-mode slot: first one for the
 * regular engine, then one for each free spin form. Each controller pairs an engine index with the
 * scene nodes found by name and that index's reel engine. It also gets two state names passed to
 * its constructor.
 */
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot273.SlotSwitcher
{
    using Scene;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
    using Slots.Common.Utils;
    using TelmeRia.Slot.MultiEngine.SlotSwitch;

    public class Slot273SlotSwitcher : MultiModeSlotSwitcherBase
    {
        readonly IMultiReelEngine _reelEngines;
        readonly Slot273RegularConfig _regularConfig;
        readonly ISlotSceneProvider _sceneProvider;
        readonly Slot273SwitcherConfig _switcherConfig;

        public Slot273SlotSwitcher(ISlotSceneProvider sceneProvider,
            IMultiReelEngine reelEngines,
            Slot273RegularConfig regularConfig,
            Slot273SwitcherConfig switcherConfig)
        {
            _sceneProvider = sceneProvider;
            _reelEngines = reelEngines;
            _regularConfig = regularConfig;
            _switcherConfig = switcherConfig;
        }

        public override void Initialize()
        {
            // Scene object names come from a format pattern, so a pattern with a {0} placeholder
            // and index 2 yields that name with 2 substituted.
            var regularEngineNameId = string.Format(_switcherConfig.SlotObjectNamePattern, _regularConfig.RegularEngineIndex);
            var regularNodes = _sceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(regularEngineNameId).GetArray();
            // The regular controller gets "default" then "hide", while the free spin controllers
            // get "show" then "default", so the two groups pass their state names in a different
            // order.
            ActivationControllers.Add(new SlotActivationController(_regularConfig.RegularEngineIndex,
                                                                regularNodes,
                                                                _reelEngines.ReelEngines[_regularConfig.RegularEngineIndex].GetArray(),
                                                                "default",
                                                                "hide"));

            // Both bounds are inclusive. With FreeSpinSlotMode 1 and FreeSpinSizesCount 3,
            // controllers are added for indices 1, 2 and 3, and each of these indices must exist
            // in ReelEngines.
            for (var formIteration = _switcherConfig.FreeSpinSlotMode; formIteration <= _switcherConfig.FreeSpinSizesCount; formIteration++)
            {
                var idloadObj = string.Format(_switcherConfig.SlotObjectNamePattern, formIteration);
                var nodes = _sceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(idloadObj).GetArray();
                ActivationControllers.Add(new SlotActivationController(formIteration,
                                                                    nodes,
                                                                    _reelEngines.ReelEngines[formIteration].GetArray(),
                                                                    "show",
                                                                    "default"));
            }
        }
    }
}
