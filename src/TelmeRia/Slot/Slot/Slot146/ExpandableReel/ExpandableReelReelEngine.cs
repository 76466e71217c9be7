/*
 * Reel engine for the expandable reel layout. It keeps its own render system and, after base
 * initialization, places every reel at the position for _simpleLineCount visible rows. That is the
 * collapsed starting layout before any reel expands.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelReelEngine : ReelEngine
    {
        private readonly IExpandableReelOperation _operation;
        private readonly int _simpleLineCount;
        private readonly int _reelOffset;
        /// <summary>
        /// Assigned only in CreateRenderSystem. Initialize dereferences it right after
        /// base.Initialize, so the render system must already exist by then.
        /// </summary>
        private ExpandableReelUpdateRenderSystem _renderSystem;

        /// <summary>
        /// Lets other code reach the render system's visible positions after the engine is
        /// initialized.
        /// </summary>
        public ExpandableReelUpdateRenderSystem GetRenderSystem => _renderSystem;

        public ExpandableReelReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, IExpandableReelOperation operation, int simpleLineCount, int reelOffset, bool fixFirstLineShift = false)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
            _simpleLineCount = simpleLineCount;
            _operation = operation;
            _reelOffset = reelOffset;
        }

        public override ReelEngine Initialize()
        {
            base.Initialize();
            // Example: LineCount 8, _simpleLineCount 4 and symbol height 100 with offset 0 put
            // every reel at y = 400, with x stepping by symbol width per reel.
            _renderSystem.VisibleEntitiesPositions = _operation.ChangeVisibleEntities(DefaultVisiblePosition(), ReelConfig.LineCount, ReelConfig.SymbolSize, _reelOffset);
            return this;
        }

        /// <summary>
        /// Keys run 0 to ReelCount-1 with no gaps, which matches what ChangeVisibleEntities needs.
        /// </summary>
        public Dictionary<int, int> DefaultVisiblePosition()
        {
            Dictionary<int, int> defaultVisible = new Dictionary<int, int>();
            for (var index = 0; index < ReelConfig.ReelCount; index++)
            {
                defaultVisible.Add(index, _simpleLineCount);
            }

            return defaultVisible;
        }

        /// <summary>
        /// Keeps a typed reference before returning it, so this engine can later set
        /// VisibleEntitiesPositions without a cast.
        /// </summary>
        protected override UpdateRenderSystem CreateRenderSystem()
        {
            _renderSystem = new ExpandableReelUpdateRenderSystem(EntitiesEngine, IconModel, IconRenderObject, AnimationIconRenderObject, EntityComponents);
            return _renderSystem;
        }
    }
}
