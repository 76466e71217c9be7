/*
 * Supplies "anim" as the start state name posted when the reference animation starts.
 */
using TelmeRia.Slot.ReferenceAnticipators;

namespace TelmeRia.Slot.Slot.Slot122.ReferenceObjects
{
    class ReferenceAnimationNameConvention : AnimationNameConvention
    {
        public override string GetStartStateName()
        {
            return "anim";
        }
    }
}
