/*
 * Resolves, for the regular mode and the respin mode, which reel engines take part and which scene
 * nodes hold their animated icons. Each mode's engine indexes come from the switch config. The
 * same index picks the engine from the multi-reel engine and picks the per-engine params whose
 * holder name is looked up in the slot scene. All four lists are built lazily on first read and
 * then cached.
 */
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.MultiEngine;
using System.Linq;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using System;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Engine
{
    internal class Slot262EngineProvider : ISlot262EngineProvider
    {
        private readonly ISlotSwitchEngineConfig _switcherConfig;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineSlotParams _slotParams;
        private readonly ISlotSceneProvider _slotSceneProvider;

        /// <summary>
        /// These are lazy so the scene lookups run on first access, not at construction, which
        /// means the scene must be loaded by then. After the first read the same list is returned
        /// every time.
        /// </summary>
        private Lazy<IReadOnlyList<ReelEngine>> _regularReelEngines;
        private Lazy<IReadOnlyList<AbstractNode>> _regularReelEngineHolders;
        private Lazy<IReadOnlyList<ReelEngine>> _respinReelEngines;
        private Lazy<IReadOnlyList<AbstractNode>> _respinReelEngineHolders;

        public IReadOnlyList<ReelEngine> RegularReelEngines => _regularReelEngines.Value;

        public IReadOnlyList<AbstractNode> RegularReelEngineHolders => _regularReelEngineHolders.Value;

        public IReadOnlyList<ReelEngine> RespinReelEngines => _respinReelEngines.Value;

        public IReadOnlyList<AbstractNode> RespinReelEngineHolders => _respinReelEngineHolders.Value;

        public Slot262EngineProvider(
            ISlotSwitchEngineConfig switcherConfig,
            IMultiReelEngine multiReelEngine,
            IMultiEngineSlotParams slotParams,
            ISlotSceneProvider slotSceneProvider)
        {
            _switcherConfig = switcherConfig;
            _multiReelEngine = multiReelEngine;
            _slotParams = slotParams;
            _slotSceneProvider = slotSceneProvider;
            _regularReelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(switcherConfig.RegularSlotMode));
            _regularReelEngineHolders = new Lazy<IReadOnlyList<AbstractNode>>(()
                => GetReelEngineHolders(switcherConfig.RegularSlotMode));

            _respinReelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(switcherConfig.RespinSlotMode));
            _respinReelEngineHolders = new Lazy<IReadOnlyList<AbstractNode>>(()
                => GetReelEngineHolders(switcherConfig.RespinSlotMode));
        }

        /// <summary>
        /// The result follows the order of GetModeEngineIndexes, so a caller that takes First()
        /// gets the first engine listed for the mode.
        /// </summary>
        private IReadOnlyList<ReelEngine> GetReelEngines(int modeId)
        {
            return _switcherConfig
                .GetModeEngineIndexes(modeId)
                .Select(i => _multiReelEngine.ReelEngines[i])
                .ToList();
        }

        /// <summary>
        /// The holder name in the resource convention is a format string filled with the engine
        /// index; a convention such as "holder_{0}" with index 2 would search for "holder_2". The
        /// index must be valid both for the multi-engine params and for the switch config's
        /// engines.
        /// </summary>
        private IReadOnlyList<AbstractNode> GetReelEngineHolders(int modeId)
        {
            return _switcherConfig.GetModeEngineIndexes(modeId)
                .Select(i =>
                {
                    var animIconHolderName = _slotParams.Params[i].ResourceConvention.AnimIconHolderName;
                    return _slotSceneProvider.SlotScene.FindById<AbstractNode>(string.Format(animIconHolderName, i));
                })
                .ToList();
        }
    }
}
