/*
 * Reel engine for this slot's rhombus-shaped layout; it passes the base a fixed per-reel array and
 * the rhombus offset calculator. CreateRhombus shifts every cached icon entity on each reel by
 * that reel's offset. When a reel changes direction, its entities whose Y lies past the slot
 * height minus the reel's offset stop being drawn, because their drawable index is set to -1.
 */
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot106
{
    internal class Slot106ReelEngine : RhombusSlotReelEngine
    {
        private readonly Index _drawableIndex;
        private readonly Index _positionIndex;

        public Slot106ReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift = false) : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, new[] { 3, 4, 5, 6, 6, 6 }, new RhombusReelEngineOffsetCalculator(), fixFirstLineShift)
        {
            ReelDirectionChange += OnDirectionChange;

            // Component indexes are looked up once here for use in the direction handler.
            _drawableIndex = EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _positionIndex = EntitiesEngine.GetComponentIndex(ComponentNames.Position);
        }

        private void OnDirectionChange(int reel)
        {
            foreach (var entity in EntityCache[reel])
            {
                var position = entity.Get<Vector2D>(_positionIndex);
                if (position.Y > ReelConfig.SlotSize.Y - RhombusSlotBrakingSystem.CalculateOffset(reel).Y)
                {
                    entity.Set(_drawableIndex, -1);
                }
            }
        }

        protected override void CreateRhombus()
        {
            var positionIndex = EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            for (var reel = 0; reel < InternalConfig.ReelCount; reel++)
            {
                foreach (var entity in EntityCache[reel])
                {
                    var position = entity.Get<Vector2D>(positionIndex);
                    var offset = RhombusSlotBrakingSystem.CalculateOffset(reel);
                    entity.AddComponent(ComponentNames.Position, position - offset);
                }
            }
        }
    }
}
