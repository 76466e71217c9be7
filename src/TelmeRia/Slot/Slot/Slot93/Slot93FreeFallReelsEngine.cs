/*
 * A free-fall engine variant that swaps in Slot93's reel easings and builds its after-acceleration
 * system from the symbol height.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Slot.SlotCommon.Slot57;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot93
{
    internal class Slot93FreeFallReelsEngine : FreeFallReelsEngine
    {
        public Slot93FreeFallReelsEngine(
            Game game,
            IReelsIconsObject iconRenderObject,
            IReelsIconsObject animIconRenderObject,
            IIconModel iconModel,
            IReelsConfig config,
            IIconEnumerator iconEnumerator,
            bool fixFirstLineShift)
            : base(
                game,
                iconRenderObject,
                animIconRenderObject,
                iconModel,
                config,
                iconEnumerator,
                fixFirstLineShift)
        {
        }

        /// <summary>
        /// Overridden so every easing request goes through Slot93FreeFallInternalReelsConfig rather
        /// than the base type's config.
        /// </summary>
        protected override void CreateInternalConfig(IReelsConfig config) =>
            InternalConfig = new Slot93FreeFallInternalReelsConfig(config);

        /// <summary>
        /// Passes the negated symbol height as the third argument, for example -150 for a symbol
        /// height of 150.
        /// </summary>
        protected override AfterAccelerationSystem CreateAfterAccelerationSystem()
            => new AfterAccelerationSystem(EntitiesEngine, InternalConfig, -ReelConfig.SymbolSize.Y);
    }
}
