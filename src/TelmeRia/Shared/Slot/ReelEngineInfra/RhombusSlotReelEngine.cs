using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using Monosyne;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;

namespace TelmeRia.Shared.Slot.ReelEngineInfra
{
    /// <summary>
    /// A reel engine whose reels have their own heights (ReelsColumnsHeight, one per reel): its icons are
    /// shifted by their reel's offset when they are made, and a stopping reel brakes by that offset, so the
    /// shorter reels stand where the offset calculator puts them.
    /// </summary>
    internal class RhombusSlotReelEngine : ReelEngine, IRhombusReelEngine
    {
        private readonly IReadOnlyList<int> _reelsHeight;

        public RhombusSlotReelEngine(Game game,
            IReelsIconsObject iconRenderObject,
            IReelsIconsObject animIconRenderObject,
            IIconModel iconModel,
            IReelsConfig config,
            IIconEnumerator iconEnumerator,
            IReadOnlyList<int> reelsHeight,
            IRhombusReelEngineOffsetCalculator offsetCalculator,
            bool fixFirstLineShift = false)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
            _reelsHeight = reelsHeight;
            OffsetCalculator = offsetCalculator;
        }

        public virtual IReadOnlyList<int> ReelsColumnsHeight => _reelsHeight;

        public IRhombusReelEngineOffsetCalculator OffsetCalculator { get; }

        /// <summary>
        /// The braking system, which also gives each reel's offset; made with the systems in Initialize.
        /// </summary>
        protected RhombusSlotBrakingSystem RhombusSlotBrakingSystem { get; private set; }

        protected override BrakingSystem CreateBrakingSystem()
        {
            return RhombusSlotBrakingSystem = new RhombusSlotBrakingSystem(EntitiesEngine, InternalConfig, ReelConfig,
                ReelsColumnsHeight, OffsetCalculator, EntityComponents);
        }

        protected override void CreateEntities()
        {
            base.CreateEntities();
            CreateRhombus();
        }

        /// <summary>
        /// Shifts every icon by its reel's offset, so the shorter reels line up into the slot's shape.
        /// </summary>
        protected virtual void CreateRhombus()
        {
            var positionIndex = EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            for (var reel = 0; reel < InternalConfig.ReelCount; reel++)
            {
                var offset = RhombusSlotBrakingSystem.CalculateOffset(reel);
                foreach (var entity in EntityCache[reel])
                {
                    entity.AddComponent(ComponentNames.Position, entity.Get<Vector2D>(positionIndex) - offset);
                }
            }
        }
    }
}
