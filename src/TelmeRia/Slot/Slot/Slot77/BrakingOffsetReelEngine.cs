/*
 * A ReelEngine variant that swaps the base braking calculation system for
 * BrakingOffsetCalculationSystem, registered at the same update order. Initialize runs the base
 * setup, then sets the system's BrakingOffset to one less than the stacked icons length.
 * Initialize reads the field that CreateSystems assigns, so CreateSystems must have run by then.
 */
using TelmeRia.Core;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot77
{
    internal class BrakingOffsetReelEngine : ReelEngine
    {
        private readonly uint _stackedIconsLength;

        private BrakingOffsetCalculationSystem _customBrakingOffsetCalculationSystem;

        public BrakingOffsetReelEngine(Game game, IReelsIconsObject iconRenderObject,
            IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config,
            IIconEnumerator iconEnumerator, uint stackedIconsLength, bool fixFirstLineShift)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
            _stackedIconsLength = stackedIconsLength;
        }

        public override ReelEngine Initialize()
        {
            base.Initialize();

            // This is uint arithmetic: a length of 3 gives 2, and a length of 0 wraps to
            // uint.MaxValue under unchecked arithmetic.
            _customBrakingOffsetCalculationSystem.BrakingOffset = _stackedIconsLength - 1;
            return this;
        }

        protected override void CreateSystems()
        {
            base.CreateSystems();

            // Takes the base system out, so that the replacement below holds its place in the
            // update order.
            BrakingCalculationSystem.Unregister();

            _customBrakingOffsetCalculationSystem = new BrakingOffsetCalculationSystem(EntitiesEngine, InternalConfig, IconEnumerator);
            _customBrakingOffsetCalculationSystem.UpdateOrder = BrakingCalculationSystem.UpdateOrder;
            _customBrakingOffsetCalculationSystem.Register();
        }
    }
}
