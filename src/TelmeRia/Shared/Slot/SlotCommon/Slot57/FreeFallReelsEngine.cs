using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;
using TelmeRia.Core;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// Reel engine of the free fall (cascading) machines, as Slot57FreeFallActionPlanBuilder drives it: a
    /// started symbol falls out of its reel and waits above it; a stopped one drops from there into its
    /// row showing its win symbol and raises EntityStoped on landing; MoveEntityTo carries a symbol to
    /// another row (a hidden one first to the top, shown again) and HideEntity hides an exploded one.
    /// </summary>
    public class FreeFallReelsEngine : ReelEngine
    {
        protected AfterAccelerationSystem AfterAccelerationSystem;
        protected EntityFallSystem FallSystem;

        public FreeFallReelsEngine(Game game,
            IReelsIconsObject iconRenderObject,
            IReelsIconsObject animIconRenderObject,
            IIconModel iconModel,
            IReelsConfig config,
            IIconEnumerator iconEnumerator,
            bool fixFirstLineShift)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
        }

        protected override void CreateInternalConfig(IReelsConfig config)
        {
            InternalConfig = new Slot57InternalReelsConfig(config);
        }

        /// <summary>
        /// Symbols wait a whole reel height above the reel, so a stopped reel fills from above it.
        /// </summary>
        protected virtual AfterAccelerationSystem CreateAfterAccelerationSystem()
            => new AfterAccelerationSystem(EntitiesEngine, InternalConfig, -InternalConfig.SlotSize.Y);

        protected override void CreateSystems()
        {
            base.CreateSystems();

            AfterAccelerationSystem = CreateAfterAccelerationSystem();
            FallSystem = new EntityFallSystem(EntitiesEngine, InternalConfig, IconEnumerator, EntityCache, EntityComponents);
            FallSystem.Landed += OnEntityStoped;

            // Between movement (600) and the portal (700), so a symbol that fell out is not wrapped.
            AfterAccelerationSystem.UpdateOrder = 650;
            FallSystem.UpdateOrder = 660;
            AfterAccelerationSystem.Register();
            FallSystem.Register();
        }

        /// <summary>
        /// The symbol that left this row at the start drops back into it, at the speed it fell out with.
        /// </summary>
        public override void StopEntity(int reel, int line, int winIndex)
        {
            IconEnumerator.SetWinIndex(reel, line, winIndex);
            var entity = EntityCache[reel, line];
            CommandSystem.Execute(() =>
                FallSystem.Fall(entity, line, AfterAccelerationSystem.EndY, entity.Get(EntityComponents.MaxVelocity).Y));
        }

        public void MoveEntityTo(Entity entity, int line, Vector2D maxVelocity)
        {
            var speed = ToVectorInFrames(maxVelocity).Y;
            CommandSystem.Execute(() =>
            {
                var startY = entity.Get(EntityComponents.Visible)
                    ? entity.Get(EntityComponents.Position).Y
                    : AfterAccelerationSystem.EndY;
                entity.Set(EntityComponents.Visible, true);
                FallSystem.Fall(entity, line, startY, speed);
            });
        }

        public void HideEntity(Entity entity)
        {
            SetVisible(entity, false);
        }
    }
}
