/*
 * Supplies reel engines to a multi-engine slot: the base component asks for one engine per index
 * through CreateReelEngine, and this override builds a rhombus engine at one configured index.
 * Render objects, animated render objects, icon models, reel configs and icon enumerators are all
 * per-engine lists read at that same index, so they must share one ordering. The machine
 * environment is used only on the base path.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot278.ReelEngine
{
    /// <summary>
    /// Builds a rhombus reel engine for the regular engine index and the base class's engine for
    /// every other index.
    /// </summary>
    internal class Slot278ReelEngineComponent : MultiEngineReelEngineComponent
    {
        private readonly Game _game;
        private readonly IMultiEngineIconRenderObjects _renders;
        private readonly IMultiIconModel _multiIconModel;
        private readonly IMultiReelsConfigs _reelsConfigs;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly IRhombusReelEngineOffsetCalculator _offsetCalculator;
        /// <summary>
        /// Passed whole to the rhombus engine rather than picked per engine index.
        /// </summary>
        private readonly IReadOnlyList<int> _regularEngineReelsHeight;
        /// <summary>
        /// If no requested index equals this value, the rhombus engine is never built.
        /// </summary>
        private readonly int _regularEngineIndex;

        /// <summary>
        /// fixFirstLineShift defaults to false and goes only to the base constructor.
        /// </summary>
        public Slot278ReelEngineComponent(Game game, IMultiEngineIconRenderObjects renders, IMultiIconModel multiIconModel, IMultiReelsConfigs reelsConfigs, IMultiEngineIconEnumerators iconEnumerators, IRhombusReelEngineOffsetCalculator offsetCalculator, IReadOnlyList<int> regularEngineReelsHeight, int regularEngineIndex, bool fixFirstLineShift = false) : base(fixFirstLineShift)
        {
            _game = game;
            _renders = renders;
            _multiIconModel = multiIconModel;
            _reelsConfigs = reelsConfigs;
            _iconEnumerators = iconEnumerators;
            _offsetCalculator = offsetCalculator;
            _regularEngineReelsHeight = regularEngineReelsHeight;
            _regularEngineIndex = regularEngineIndex;
        }

        /// <summary>
        /// On the rhombus path, any per-engine list shorter than index plus one makes the lookup
        /// throw.
        /// </summary>
        protected override TelmeRia.Core.ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment) {
            if (index == _regularEngineIndex) {
                // The rhombus engine takes per-reel heights and the offset calculator so shorter
                // reels sit at the right vertical shift.
                return new RhombusSlotReelEngine(_game, _renders.IconRenderObjects[index], _renders.AnimIconRenderObjects[index],
                    _multiIconModel.IconModels[index],
                    _reelsConfigs.ReelsConfigs[index], _iconEnumerators.IconEnumerators[index], _regularEngineReelsHeight, _offsetCalculator, true).Initialize();
            } else return base.CreateReelEngine(index, environment);
        }
    }
}
