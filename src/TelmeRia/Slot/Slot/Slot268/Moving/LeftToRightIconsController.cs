/*
 * Behaves exactly like RightToLeftIconsController except for the reel column whose icons play the
 * leave animation.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot182.Bugs;

namespace TelmeRia.Slot.Slot.Slot268.Moving
{
    public class LeftToRightIconsController :RightToLeftIconsController
    {
        /// <summary>
        /// This is the last reel index. With a reel count of 5, only positions where position % 5
        /// == 4 get the leave event.
        /// </summary>
        protected override int LeaveAnimationReelId => RegularConfig.ReelCount - 1;

        public LeftToRightIconsController(
            string sceneId, ISlotSceneProvider sceneProvider, 
            ISlot268RegularConfig regularConfig, IMovableIconsNameConvention nameConvention) : base(sceneId, sceneProvider, regularConfig, nameConvention)
        {
        }
    }
}
