/*
 * Names the states the activators post: "wild0" when an animation starts and "empty" when it
 * stops.
 */
using TelmeRia.Slot.ReferenceAnticipators;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    internal class Slot178StaticReferenceAnimationNameConvention : AnimationNameConvention
    {
        public override string GetStartStateName()
        {
            return "wild0";
        }

        public override string GetStopStateName()
        {
            return "empty";
        }
    }
}
